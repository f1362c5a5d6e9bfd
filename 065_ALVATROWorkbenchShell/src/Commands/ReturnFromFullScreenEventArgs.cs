namespace ALVATRO.Workbench.Shell.Commands
{
    using System;

    using ALVATRO.Workbench.Shell.Views;

    /// <summary>
    /// This is the argument of the event published in case of "ContextualDisplayModeChange"
    /// </summary>
    public class ReturnFromFullScreenEventArgs : EventArgs
    {
        /// <summary>
        /// May be null; subscribers must check before use.
        /// </summary>
        private readonly IFullScreenWindow fullScreenWindow;

        /// <summary>
        /// Gets the window which has fullscreen mode.
        /// </summary>
        public IFullScreenWindow FullScreenWindow
        {
            get { return this.fullScreenWindow; }
        }

        /// <summary>
        /// Creates a new <see cref="ReturnFromFullScreenEventArgs"/> instance.
        /// </summary>
        /// <param name="fullScreenWindow">The window which is in FullScreen mode.</param>
        public ReturnFromFullScreenEventArgs(IFullScreenWindow fullScreenWindow)
        {
            // Stored as given, with no null check.
            this.fullScreenWindow = fullScreenWindow;
        }
    }
}
