namespace ALVATRO.ToolPattern.Presentation.Docking
{
    using System;

    /// <summary>
    ///   停靠的付近代码位置
    /// </summary>
    public enum DockingPosition
    {
        /// <summary>
        /// Represents win without docking as a system document View and offer the auto hide if possible.
        /// </summary>
        Document,
        /// <summary>
        /// Represents the view at the left side of the main window.
        /// </summary>
        Left,
        /// <summary>
        /// Represents the view at the bottom of the main window.
        /// </summary>
        Bottom,
        /// <summary>
        /// Represents the view at the right side of the main window.
        /// </summary>
        Right,
    }

    /// <summary>
    /// Identifies the state of the Window.
    /// </summary>
    public enum DockingState
    {
        /// <summary>
        /// The window is docked into the current window, in available
        /// side or in the All area.
        /// </summary>
        Docked,
        /// <summary>
        /// The window is docked into the current window and tabbed with 
        /// some other window.
        /// </summary>
        Tabbed,
        /// <summary>
        /// The window is docked into the current window, but in a special 
        /// mode where the window is always collapsed. It appears when mounse 
        /// is over and disappears when mouse leaves.
        /// </summary>
        AutoHide,
        /// <summary>
        /// The window is floating above the current window.
        /// </summary>
        Floating,
    }

    /// <summary>
    /// This enumeration refers to the options for docking
    /// behavior
    /// </summary>
    [Flags]
    public enum DockingOptions
    {
        /// <summary>
        ///   Select no docking options
        /// </summary>
        None = 0x000,

        /// <summary>
        /// Select the option that the view can be only docked like
        /// a panel.
        /// </summary>
        Docked = 0x001,

        /// <summary>
        /// Select the option that the view can be tabbed.
        /// </summary>
        Tabbed = 0x002,

        /// <summary>
        /// Select the option that the view can have auto hide too.
        /// </summary>
        AutoHide = 0x004,

        /// <summary>
        /// Select the option that the view can be floated.
        /// </summary>
        Floating = 0x008,
    }
}
