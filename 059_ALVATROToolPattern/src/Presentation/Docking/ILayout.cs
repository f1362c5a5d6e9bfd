namespace ALVATRO.ToolPattern.Presentation.Docking
{
    /// <summary>
    /// Represents an Entity representation or description of a View.
    /// </summary>
    public interface ILayout
    {
        /// <summary>
        ///   tracking visual should be record and restore
        /// </summary>
        bool Trackable { get; }

        /// <summary>
        ///   record keys
        /// </summary>
        string TrackKey { get; }

        /// <summary>
        /// Persistent keeps the tracked layout past the current session, while SessionOnly keeps it
        /// only for this one.
        /// </summary>
        TrackOption TrackOption { get; }

        /// <summary>
        /// Identifies the state of the Window. 
        /// </summary>
        DockingState State { get; }

        /// <summary>
        ///   Provides the docking case.
        /// </summary>
        IDockingProperties DockingProperties { get; }

        /// <summary>
        ///     Provides the floating case.
        /// </summary>
        IFloatingProperties FloatingProperties { get; }
    }

    /// <summary>
    /// Persistent is the default value, so an unset option keeps the layout.
    /// </summary>
    public enum TrackOption
    {
        Persistent,
        SessionOnly
    }
}
