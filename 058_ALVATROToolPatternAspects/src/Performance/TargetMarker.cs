namespace ALVATRO.ToolPattern.Aspects.Performance
{
    /// <summary>
    ///   Marker for performance targets.
    /// </summary>
    internal class TargetMarker
    {
        public TargetMarker()
        {
            // Defaults to All like LoggingTarget; None disables sampling but not snapshots.
            Strategy = LoggingStrategy.All;
        }

        /// <summary>
        ///   Gets or sets the logging strategy.
        /// </summary>
        public LoggingStrategy Strategy { get; set; }

        public bool IsSnapshot { get; set; }

        public string SnapshotName { get; set; }
    }
}
