using System.Collections.Specialized;

namespace ALVATRO.ToolPattern.Notification
{
    /// <summary>
    /// A notifier is a component that notify new messages.
    /// </summary>
    public interface INotifier
    {
        /// <summary>
        /// Sends a message.
        /// </summary>
        /// <param name="message">The message to send.</param>
        /// <returns>true if the message was sent successfully. otherwise, false.</returns>
        bool Process(Message message);

        /// <summary>
        /// Initializes <see cref="INotifier"/> instance.
        /// </summary>
        /// <param name="category">The registration category name.</param>
        /// <param name="nameValueCollection">The parameters collection.</param>
        void Initialize(string category, NameValueCollection nameValueCollection);
    }
}
