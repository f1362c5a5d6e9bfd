namespace ALVATRO.GraphicalToolbox.Timestamp
{
    /// <summary>
    /// Contains information about timestamp resolution.
    /// </summary>
    public class TimestampResolution
    {
        /// <summary>
        /// Gets the name of timestamp resolution.
        /// </summary>
        public string Name { get; private set; }


        /// <summary>
        /// Gets the date format.
        /// </summary>
        public string DateFormat { get; private set; }


        /// <summary>
        /// Gets the time format.
        /// </summary>
        public string TimeFormat { get; private set; }


        /// <summary>
        /// Gets the timestamp collect format.
        /// </summary>
        public string TimestampCollectFormat { get; private set; }


        /// <summary>
        /// Initializes a new instance of the <see cref="TimestampResolution"/> class with specified details.
        /// </summary>
        /// <param name="name">The timestamp resolution name.</param>
        /// <param name="timeFormat">The time format.</param>
        /// <param name="timestampCollectFormat">The timestamp collect format.</param>
        public TimestampResolution(string name, string timeFormat, string timestampCollectFormat)
            : this(name, timeFormat, timestampCollectFormat, "d")
        {
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="TimestampResolution"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="timeFormat">The time format.</param>
        /// <param name="timestampCollectFormat">The timestamp collect format.</param>
        /// <param name="dateFormat">The date format.</param>
        public TimestampResolution(string name, string timeFormat, string timestampCollectFormat, string dateFormat)
        {
            // Null or empty DateFormat or TimeFormat makes the formatter leave that part empty; a
            // null or empty collect format falls back to a space separator between the parts.
            Name = name;
            // The shorter constructor passes "d", the culture's short date pattern.
            DateFormat = dateFormat;
            TimeFormat = timeFormat;
            TimestampCollectFormat = timestampCollectFormat;
        }
    }
}
