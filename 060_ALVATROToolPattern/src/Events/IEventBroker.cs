using System;

namespace ALVATRO.ToolPattern.Events
{
    /// <summary>
    /// Connects publishers and subscribers by topic: when a registered publisher raises its event, every
    /// subscriber of the same topic receives it.
    /// </summary>
    public interface IEventBroker
    {
        /// <summary>Publishes the event <paramref name="eventName"/> of <paramref name="publisher"/> under <paramref name="topic"/>.</summary>
        void RegisterPublisher(string topic, object publisher, string eventName);

        void UnregisterPublisher(string topic, object publisher, string eventName);

        /// <summary>Calls the method <paramref name="methodName"/> (sender, args) of <paramref name="subscriber"/> for each event of <paramref name="topic"/>.</summary>
        void RegisterSubscriber(string topic, object subscriber, string methodName);

        void RegisterSubscriber(string topic, EventHandler handler);

        void UnregisterSubscriber(string topic, object subscriber, string methodName);
    }
}
