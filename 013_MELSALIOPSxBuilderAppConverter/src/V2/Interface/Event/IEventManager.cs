using MELSALIO.PSxBuilder.AppConverter.V2.Interface.EventArgs;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Helper;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Model;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Event
{
    /*************************************************/

    public interface IEventManager 
    {
        /// <summary>
        /// Clears every event held by the manager.
        /// </summary>
        void ClearAllEvents();

        /// <summary>
        /// Clears only the events whose path matches the pattern.
        /// </summary>
        void ClearAllEvents(IEventPattern pattern);

        /// <summary>
        /// Subscribe to all the events listed in the EventEnabled list. This means that all raised event with be dispatched
        /// to the suscriber.
        /// </summary>
        /// <param name="enabler"></param>
        void Subscribe(IEventEnabler enabler);

        /// <summary>
        /// Unsubscribe. the subscriber will no longer receives the events.
        /// </summary>
        /// <param name="enabler"></param>
        void Unsubscribe(IEventEnabler enabler);

        /// <summary>
        /// Raise an event.
        /// There are three cases possible : 
        /// 1) No event with the same pattern are present in EventManager. It adds the RaisedEvent and request to the Dispatcher the raising of the event.
        /// 2) The RaisedEvent added is a Information, it will be surpressed.
        /// 3) There are one or more event with the same pattern in EventManager and the RaisedEvent is not an Information. The event will be masked and added to the masqued Event list
        /// </summary>
        /// <param name="event">Event to raise</param>
        void Raise(IEvent @event);

        /// <summary>
        /// Removes one event, which lets any events masked behind the same pattern come forward.
        /// </summary>
        void Clear(IEvent theEvent);
    }

    /*************************************************/
}
