/*
 * Cancellation context of an event, adding whether its duration had expired.
 */
using System;

namespace MELSALIO.Common.Interface.EventArgs
{
    public interface IEventCancelledContextEventArgs : IEventContextEventArgs, IEventArgs
    {
        Boolean IsDurationExpired { get; set; }
    }
}
