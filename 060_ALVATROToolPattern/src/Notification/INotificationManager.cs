using System.Collections.Generic;

namespace ALVATRO.ToolPattern.Notification
{
    /// <summary>
    /// Defines a notification manager.
    /// </summary>
    public interface INotificationManager
    {
        /// <summary>
        /// Gets the collection of registered notifiers.
        /// </summary>
        ICollection<INotifier> Notifiers { get; }

        /// <summary>
        /// Sends messages using all registered notifiers.
        /// </summary>
        /// <param name="message">The message to send.</param>
        void Send(Message message);
    }
}
