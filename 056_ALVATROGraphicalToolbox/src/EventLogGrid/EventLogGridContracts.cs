namespace ALVATRO.GraphicalToolbox.EventLogGrid
{
    /// <summary>
    /// List of view companents.
    /// </summary>
    public enum EventLogGridContracts
    {
        /// <summary>
        /// The <see cref="EventViewer"/> view component.
        /// </summary>
        EventViewer,

        /// <summary>
        /// The <see cref="LogConsoleView"/> view component.
        /// </summary>
        LogConsoleView,

        /// <summary>
        /// The <see cref="UserActivity"/> view component.
        /// </summary>
        UserActivity,

        /// <summary>
        /// The event log front panel view component.
        /// </summary>
        EventLogFrontPanel
    }
}
