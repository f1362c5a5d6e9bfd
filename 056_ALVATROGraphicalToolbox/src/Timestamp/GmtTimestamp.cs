using System;

namespace ALVATRO.GraphicalToolbox.Timestamp
{
    /// <summary>
    /// Contains DateTime in GMT/UTC only
    /// </summary>
    /// <remarks>It's immutable class</remarks>
    public class GmtTimestamp
    {
        #region Properties

        /// <summary>
        /// Gets the GMT/UTC DateTime.
        /// </summary>
        /// <value>The GMT/UTC DateTime.</value>
        public DateTime DateTime { get; private set; }

        #endregion


        /// <summary>
        /// Initializes a new instance of the <see cref="GmtTimestamp"/> class.
        /// </summary>
        public GmtTimestamp()
        {
            DateTime = DateTime.UtcNow;
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="GmtTimestamp"/> class.
        /// </summary>
        /// <param name="dateTime">The date time.</param>
        /// <exception cref="InvalidTimeZoneException">dateTime doesn't contain UTC kind information.</exception>
        public GmtTimestamp(DateTime dateTime)
        {
            // Unspecified kind is rejected because ToUniversalTime would treat such a value as
            // local time and shift it silently.
            if (dateTime.Kind == DateTimeKind.Unspecified)
            {
                throw new InvalidTimeZoneException();
            }

            // Local values are converted to UTC here; Utc values are kept unchanged, so DateTime
            // always holds a Utc kind value.
            DateTime = dateTime.ToUniversalTime();
        }


        /// <summary>
        /// Returns a string that represents the current timestamp.
        /// </summary>
        /// <returns>A string that represents the current timestamp.</returns>
        public override string ToString()
        {
            // Uses the current culture's default pattern and shows no zone marker.
            return DateTime.ToString();
        }
    }
}
