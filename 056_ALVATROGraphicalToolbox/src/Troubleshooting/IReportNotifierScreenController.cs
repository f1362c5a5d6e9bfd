namespace ALVATRO.GraphicalToolbox.Troubleshooting
{
    using System;

    using ALVATRO.ToolPattern.Controllers;

    /// <summary>
    /// Represents report notifier screen controller.
    /// </summary>
    public interface IReportNotifierScreenController : IController, IDisposable
    {
        /// <summary>
        /// Notifies the user.
        /// </summary>
        void Notify();
    }
}
