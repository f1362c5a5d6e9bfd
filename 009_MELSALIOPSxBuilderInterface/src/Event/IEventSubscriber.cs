using MELSALIO.Common.Interface.Application;
using MELSALIO.Common.Interface.Event;

namespace MELSALIO.PSxBuilder.Interface.Event
{
    /// <summary>
    /// Interface to use in order to implement an event subscriber
    /// </summary>
    public interface IEventSubscriber
    {
        /// <summary>
        /// Clears the events associated to the subscriber
        /// </summary>
        /// <param name="Type">Specify the type of events to clear. All events by default.</param>
        void ClearEventList(ErrorLevelEnum Type = ErrorLevelEnum.NO_ERROR);

        /// <summary>
        /// Used to signal a new event from the intellitool message collector
        /// </summary>
        /// <param name="theEvent">The event to send to registered event subscribers</param>
        /// <returns>True if the event was correctly transmitted to subscribers; false otherwise</returns>
        bool NotifyEvent(object theEvent);

        /// <summary>
        /// Used to signal a new event from the intellitool message collector
        /// </summary>
        /// <param name="theEvent">The event to send to registered event subscribers</param>
        /// <returns>True if the event was correctly transmitted to subscribers; false otherwise</returns>
        bool NotifyEvent(IEvent theEvent);
    }
}
