using System.Windows.Threading;

namespace ALVATRO.ToolPattern.Presentation
{
    /// <summary>
    /// Holds the dispatcher of the UI thread, set once at startup, so code on other threads can
    /// marshal UI work to it.
    /// </summary>
    public static class UIDispatcher
    {
        /// <summary>
        /// Gets or sets the dispatcher of the UI thread.
        /// </summary>
        public static Dispatcher Current { get; set; }
    }
}
