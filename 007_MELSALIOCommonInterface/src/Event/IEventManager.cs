using MELSALIO.Common.Interface.EventArgs;

namespace MELSALIO.Common.Interface.Event
{
    /// <summary>
    /// Central bus. Subscribers receive the events that match their patterns.
    /// </summary>
    public interface IEventManager
    {
        void ClearAllEvents();

        /// <summary>
        /// Clears only the events that match the pattern.
        /// </summary>
        void ClearAllEvents(IEventPattern pattern);

        //Used to indicate to the event manager that the object is able to receive some events
        void Subscribe(IEventEnabler enabler);

        //Unsubscribe from the event manager
        void Unsubscribe(IEventEnabler enabler);

        //Raise an event that would be spread to all concerned elements
        void Raise(string message, EventType type = EventType.Error, string family = EventFamilies.USER_LOG, IEventArgs eventArgs = null, string moduleName = null, string className = null, int duration = 0);

        /// <summary>
        /// Overload for an event that is already built.
        /// </summary>
        void Raise(IEvent @event);

        void Clear(IEvent theEvent);
    }
}
