/*
 * Lists the event patterns an object accepts when it subscribes to the event manager.
 */
using System.Collections.Generic;

namespace MELSALIO.Common.Interface.Event
{
    public interface IEventEnabler
    {
        List<IEventPattern> EventEnabledList { get; set; }
    }
}
