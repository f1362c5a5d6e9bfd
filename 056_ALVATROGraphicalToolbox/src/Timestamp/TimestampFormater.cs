using System;
using System.Globalization;

namespace ALVATRO.GraphicalToolbox.Timestamp
{
    public class TimestampFormater : ITimestampFormater
    {
        /// <summary>
        /// Gets or sets the format information that will be used to format date.
        /// </summary>
        /// <value>The format information.</value>
        public DateTimeFormatInfo FormatInfo
        {
            // While no value is set, every read returns the current culture's format, so later
            // culture changes take effect.
            get
            {
                if (formatInfo == null)
                {
                    return CultureInfo.CurrentCulture.DateTimeFormat;
                }

                return formatInfo;
            }

            set
            {
                formatInfo = value;
            }
        }


        private DateTimeFormatInfo formatInfo;


        #region ITimestampFormater Members


        /// <summary>
        /// Converts LocalTimestamp to String representation according to current DecimalSeparator of format provider
        /// </summary>
        /// <param name="timestamp">The timestamp.</param>
        /// <param name="resolution">The resolution.</param>
        /// <returns></returns>
        public string Format(LocalTimestamp timestamp, TimestampResolution resolution)
        {
            string datePart = string.Empty;
            if (!string.IsNullOrEmpty(resolution.DateFormat))
            {
                datePart = timestamp.DateTime.ToString(resolution.DateFormat, FormatInfo);
            }

            string timePart = string.Empty; ;
            if (!string.IsNullOrEmpty(resolution.TimeFormat))
            {
                // No provider is passed here, so the time part, including the fraction separator,
                // always follows the current culture rather than FormatInfo.
                timePart = timestamp.DateTime.ToString(resolution.TimeFormat);
            }

            // An empty collect format falls back to a space separator; the days resolution passes
            // "{0}{1}" so its empty time part leaves no trailing space. Placeholders above {1}
            // make string.Format throw FormatException.
            string collectFormat = resolution.TimestampCollectFormat;
            if (string.IsNullOrEmpty(collectFormat))
            {
                collectFormat = "{0} {1}";
            }
            return string.Format(collectFormat, datePart, timePart);
        }

        /// <summary>
        /// Gets string representation according to the shifted format provider.
        /// </summary>
        /// <param name="timestamp">The timestamp.</param>
        /// <param name="resolution">The resolution.</param>
        /// <returns></returns>
        public string FormatShiftedTime(LocalTimestamp timestamp, TimestampResolution resolution)
        {
            string datePart = string.Empty;
            if (!string.IsNullOrEmpty(resolution.DateFormat))
            {
                datePart = timestamp.DateTimeUtc.ToString(resolution.DateFormat, FormatInfo);
            }

            string timePart = string.Empty;
            if (!string.IsNullOrEmpty(resolution.TimeFormat))
            {
                // As in Format, the time part uses the current culture rather than FormatInfo.
                timePart = timestamp.DateTimeUtc.ToString(resolution.TimeFormat);
            }

            string collectFormat = resolution.TimestampCollectFormat;
            if (string.IsNullOrEmpty(collectFormat))
            {
                collectFormat = "{0} {1}";
            }
            return string.Format(collectFormat, datePart, timePart);
        }



        /// <summary>
        /// Converts LocalTimestamp to String representation according to current DecimalSeparator of format provider.
        /// </summary>
        /// <param name="timestamp">The timestamp.</param>
        /// <returns></returns>
        public string Format(LocalTimestamp timestamp)
        {
            // Fixed microsecond resolution, the same output as the microseconds entry of the
            // resolution provider.
            return string.Format("{0} {1}", timestamp.DateTime.ToString("d", FormatInfo) , timestamp.DateTime.ToString("HH:mm:ss.ffffff"));
        }


        /// <summary>
        /// timeZone must not be null, because its DisplayName is read first.
        /// </summary>
        public string FormatWithTimeZoneValue(DateTime timeStamp, TimeZoneInfo timeZone)
        {
            if (timeZone.DisplayName.CompareTo("UTC") != 0)
            {
                return string.Format("{0} {1} ( {2} )", timeStamp.ToString("d", FormatInfo), timeStamp.ToString("HH:mm:ss.ffffff"), timeZone.DisplayName);
            }

            var localTimeStamp = new LocalTimestamp(timeStamp.ToUniversalTime(), timeZone);
            return Format(localTimeStamp);
        }

        #endregion
    }
}
