/*
 * A named publisher that raises IEvent objects; Subscribe and UnSubscribe each take an
 * IEventSubscriber and return bool.
 */
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Event;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.OldEvents;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.OldEvents
{
    public interface IEventPublisher
    {
        string EventPublisherName { get; }
        void RaiseEvent(IEvent theEvent);
        bool Subscribe(IEventSubscriber subscriber);
        bool UnSubscribe(IEventSubscriber subscriber);
    }
}
