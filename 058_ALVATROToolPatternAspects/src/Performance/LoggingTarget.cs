namespace ALVATRO.ToolPattern.Aspects.Performance
{
    /// <summary>
    ///   Marker for performance targets.
    /// </summary>
    public class LoggingTarget
    {
        #region Logging

        /// <summary>
        ///   Gets or sets the assembly-level logging marker.
        /// </summary>
        public string Module { get; set; }

        /// <summary>
        ///   Gets or sets the type-level logging marker.
        /// </summary>
        public string Type { get; set; }

        /// <summary>
        ///   Gets or sets the method-level logging marker.
        /// </summary>
        public string Method { get; set; }

        /// <summary>
        ///   Gets or sets the logging strategy.
        /// </summary>
        public LoggingStrategy Strategy { get; set; }

        #endregion

        /// <summary>
        ///   Initializes a new instance of the <see cref="LoggingTarget" /> class.
        /// </summary>
        public LoggingTarget()
        {
            // Defaults to All, so a target without an explicit strategy samples every point.
            Strategy = LoggingStrategy.All;
        }
    }
}
