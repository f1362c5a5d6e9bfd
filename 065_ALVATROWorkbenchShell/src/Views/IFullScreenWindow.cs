namespace ALVATRO.Workbench.Shell.Views
{
    using System;

    using ALVATRO.ToolPattern.Presentation.Shell;

    /// <summary>
    /// Defines a Window which supports full screen mode.
    /// </summary>
    public interface IFullScreenWindow
    {
        /// <summary>
        /// Occurs when the value of the <see cref="HasActiveContent"/> property changes.
        /// </summary>
        event EventHandler ContentChanged;

        /// <summary>
        /// Occurs when the value of the <see cref="CurrentMode"/> property changes.
        /// </summary>
        event EventHandler DisplayModeChanged;

        /// <summary>
        /// Gets the current display mode.
        /// </summary>
        DisplayMode CurrentMode { get; }

        /// <summary>
        /// Gets a value indicating if the window has content matching the selected context.
        /// </summary>
        bool HasActiveContent { get; }

        /// <summary>
        /// Switchs the window to the full screen mode.
        /// </summary>
        void SwitchToFullScreen();

        /// <summary>
        /// Switchs back the window from full screen mode to its normal mode.
        /// </summary>
        void SwitchBackFromfullScreen();
    }
}
