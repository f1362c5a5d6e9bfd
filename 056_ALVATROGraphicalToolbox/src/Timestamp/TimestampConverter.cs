using System;


namespace ALVATRO.GraphicalToolbox.Timestamp
{
    /// <summary>
    /// Stateless helpers that build a formatter and a LocalTimestamp per call; utcDate must not be
    /// of Unspecified kind and timeZone must not be null.
    /// </summary>
    public static class TimestampConverter
    {
        /// <summary>
        /// Converts the <see cref="System.DateTime" /> to string, using timeStampResolution.
        /// </summary>
        /// <param name="utcDate">The UTC date.</param>
        /// <param name="timestampResolution">The timestamp resolution.</param>
        /// <param name="timeZone">The TimeZone.</param>
        /// <returns></returns>
        public static string ConvertToString(DateTime utcDate, TimestampResolution timestampResolution, TimeZoneInfo timeZone)
        {
            var tsFormat = new TimestampFormater();
            var ts = new LocalTimestamp(utcDate, timeZone);

            return tsFormat.Format(ts, timestampResolution);
        }

        /// <summary>
        /// Formats DateTimeUtc, which is ShiftedTime converted into timeZone, not the stored Utc
        /// value.
        /// </summary>
        public static string ConvertToUTCString(DateTime utcDate, TimestampResolution timestampResolution, TimeZoneInfo timeZone)
        {
            var tsFormat = new TimestampFormater();
            var ts = new LocalTimestamp(utcDate, timeZone);

            return tsFormat.FormatShiftedTime(ts, timestampResolution);
        }
    }
}
