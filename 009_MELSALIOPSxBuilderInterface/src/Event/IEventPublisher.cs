using MELSALIO.Common.Interface.Event;

namespace MELSALIO.PSxBuilder.Interface.Event
{
    /// <summary>
    /// Interface to get the communication with an event handler
    /// </summary>
    public interface IEventPublisher
    {
        /// <summary>
        /// Gets the name of the event publisher
        /// </summary>
        string EventPublisherName { get; }

        /// <summary>
        /// Sends an event to the MCS for further processing
        /// </summary>
        /// <param name="theEvent">The event instance to publish</param>
        void RaiseEvent(IEvent theEvent);

        /// <summary>
        /// Subscribe to an event publisher for a reaction
        /// </summary>
        /// <param name="subscriber">The subscriber instance</param>
        /// <returns>True in case of a successfull registration; false otherwise</returns>
        bool Subscribe(IEventSubscriber subscriber);

        /// <summary>
        /// Unsubscribe to an event publisher
        /// </summary>
        /// <param name="subscriber">The subscriber instance</param>
        /// <returns>True in case of a success; false otherwise</returns>
        bool UnSubscribe(IEventSubscriber subscriber);
    }
}
