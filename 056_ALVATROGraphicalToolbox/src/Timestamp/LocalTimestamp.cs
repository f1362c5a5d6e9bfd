using System;

namespace ALVATRO.GraphicalToolbox.Timestamp
{
    /// <summary>
    /// Contains GMT/UTC timestamp and in addition local timestamp
    /// </summary>
    /// <remarks>It's immutable class</remarks>
    public class LocalTimestamp
    {
        #region Properties

        /// <summary>
        /// Gets the GMT/UTC DateTime. NOTE: This time can be shifted by TimeZone!
        /// </summary>
        /// <value>The GMT/UTC DateTime.</value>
        public DateTime Utc { get; private set; }


        /// <summary>
        /// Gets or sets the shifted time.
        /// </summary>
        /// <value>The shifted time.</value>
        public DateTime ShiftedTime { get; set; }

        /// <summary>
        /// Gets the GMT/UTC DateTime. NOTE: This information is not shifted by TimeZone.
        /// </summary>
        /// <value>The GMT/UTC DateTime.</value>
        public DateTime DateTime
        {
            get { return Utc; }
        }


        /// <summary>
        /// Gets the shifted time converted from UTC to the time zone.
        /// </summary>
        public DateTime DateTimeUtc
        {
            get
            {
                // ConvertTimeFromUtc rejects a Local kind value, so this expects ShiftedTime to be
                // of Utc or Unspecified kind; the constructor always stores Utc, but the public
                // setter accepts any kind.
                return TimeZoneInfo.ConvertTimeFromUtc(ShiftedTime, TimeZoneInfo);
            }
        }


        /// <summary>
        /// Gets the time zone information.
        /// </summary>
        /// <value>The time zone information.</value>
        public TimeZoneInfo TimeZoneInfo { get; private set; }

        #endregion


        /// <summary>
        /// Initializes a new instance of the <see cref="LocalTimestamp"/> class.
        /// </summary>
        /// <param name="dateTime">The date time.</param>
        /// <param name="timeZoneInfo">The time zone information.</param>
        /// <exception cref="InvalidTimeZoneException">dateTime doesn't contain UTC kind information.</exception>
        public LocalTimestamp(DateTime dateTime, TimeZoneInfo timeZoneInfo)
        {
            if (dateTime.Kind == DateTimeKind.Unspecified)
            {
                throw new InvalidTimeZoneException();
            }

            if (timeZoneInfo == null)
            {
                throw new ArgumentNullException("timeZoneInfo");
            }


            // Both Utc and ShiftedTime are normalized to UTC.
            TimeZoneInfo = timeZoneInfo;
            Utc = dateTime.ToUniversalTime();
            ShiftedTime = dateTime.ToUniversalTime();
        }

        public LocalTimestamp(LocalTimestamp ts, TimeZoneInfo timeZoneInfo)
        {
            if (ts == null)
            {
                throw new ArgumentNullException("ts");
            }

            if (timeZoneInfo == null)
            {
                throw new ArgumentNullException("timeZoneInfo");
            }


            TimeZoneInfo = timeZoneInfo;
            // Takes the source's Utc value and replaces only the zone.
            Utc = ts.Utc;
            ShiftedTime = ts.ShiftedTime;
        }



        #region Public methods

        /// <summary>
        /// Sets the date. The dateTime is replaces just year, month and day of original. The dateTime.TimeOfDay is ignored.
        /// </summary>
        /// <param name="date">The date.</param>
        /// <returns></returns>
        public LocalTimestamp SetDate(DateTime date)
        {
            // Unspecified kind makes ConvertTimeToUtc read the value as wall time in TimeZoneInfo.
            var localTime = new DateTime(date.Year, date.Month, date.Day, 0, 0, 0, DateTimeKind.Unspecified);

            // Keeps the current time of day in the zone: with 14:30 in the zone, the result is the
            // given day at 14:30 in the zone, converted to UTC. A wall time skipped by a daylight
            // saving change makes ConvertTimeToUtc throw.
            return new LocalTimestamp(TimeZoneInfo.ConvertTimeToUtc(localTime.Add(TimeZoneInfo.ConvertTime(DateTime, TimeZoneInfo).TimeOfDay), TimeZoneInfo), TimeZoneInfo);
        }


        /// <summary>
        /// Sets the time of day. The year, month and day stays intact.
        /// </summary>
        /// <param name="timeOfDay">The time of day.</param>
        /// <returns></returns>
        public LocalTimestamp SetTimeOfDay(TimeSpan timeOfDay)
        {
            // Only the date of the current value is kept; timeOfDay then replaces the time part.
            DateTime localTime = TimeZoneInfo.ConvertTime(DateTime, TimeZoneInfo); 
            localTime = DateTime.SpecifyKind(localTime.Date, DateTimeKind.Unspecified);
            return new LocalTimestamp(TimeZoneInfo.ConvertTimeToUtc(localTime.Add(timeOfDay), TimeZoneInfo), TimeZoneInfo);
        }


        /// <summary>
        /// Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String" /> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            return DateTime.ToString();
        }

        #endregion
    }
}
