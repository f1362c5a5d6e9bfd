/*
 * Declares how timestamps become display text: a LocalTimestamp at a given resolution or without
 * one, or a DateTime together with a time zone.
 */
namespace ALVATRO.GraphicalToolbox.Timestamp
{
    using System;

    /// <summary>
    /// Formats timestamps at a resolution.
    /// </summary>
    public interface ITimestampFormater
    {
        string Format(LocalTimestamp timestamp, TimestampResolution resolution);

        string FormatShiftedTime(LocalTimestamp timestamp, TimestampResolution resolution);

        /// <summary>
        /// Takes no resolution, so the implementation picks one itself.
        /// </summary>
        string Format(LocalTimestamp timestamp);

        string FormatWithTimeZoneValue(DateTime timeStamp, TimeZoneInfo timeZone);
    }
}
