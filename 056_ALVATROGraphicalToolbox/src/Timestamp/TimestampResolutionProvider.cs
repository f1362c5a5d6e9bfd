/*
 * Keeps one static list of six timestamp resolutions, shared by every instance and ordered from
 * microseconds down to days, and returns either the whole list or one entry found by name. Every
 * entry takes the date format "d" from the three-argument constructor.
 */
using System.Collections.Generic;
using System.Linq;

namespace ALVATRO.GraphicalToolbox.Timestamp
{
    public class TimestampResolutionProvider : ITimestampResolutionProvider
    {
        #region Static Fields

        /// <summary>
        /// The days entry has an empty time format and the collect format "{0}{1}", so formatting
        /// gives only the date with no trailing space.
        /// </summary>
        private static readonly IList<TimestampResolution> Resolutions = new[]
        {
            // timestamp name | time format | combine format
            new TimestampResolution("microseconds", "HH:mm:ss.ffffff", "{0} {1}"),
            new TimestampResolution("milliseconds", "HH:mm:ss.fff", "{0} {1}"),
            new TimestampResolution("seconds", "HH:mm:ss", "{0} {1}"),
            new TimestampResolution("minutes", "HH:mm", "{0} {1}"),
            new TimestampResolution("hours", "HH", "{0} {1}"),
            new TimestampResolution("days", string.Empty, "{0}{1}")
        }.ToList();
        #endregion


        /// <summary>
        /// Returns all available <see cref="TimestampResolution"/>.
        /// </summary>
        /// <returns></returns>
        #region ITimestampResolutionProvider Members

        public IEnumerable<TimestampResolution> GetTimestampResolutions()
        {
            return Resolutions;
        }


        public TimestampResolution GetResolutionByName(string name)
        {
            // The name match is exact and case-sensitive, so "Seconds" finds nothing and returns
            // null.
            return Resolutions.FirstOrDefault(tsRes => tsRes.Name == name);
        }

        #endregion
    }
}
