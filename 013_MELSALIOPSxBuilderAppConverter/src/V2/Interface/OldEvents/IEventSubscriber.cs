/*
 * Receives events through two NotifyEvent overloads, one typed object and one IEvent;
 * ClearEventList takes an ErrorLevelEnum that defaults to ERROR.
 */
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Enum;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Event;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.OldEvents;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.OldEvents
{
    public interface IEventSubscriber
    {
        void ClearEventList(ErrorLevelEnum Type = ErrorLevelEnum.ERROR);
        bool NotifyEvent(object theEvent);
        bool NotifyEvent(IEvent theEvent);
    }
}
