/*
 * Context for a cancelled event, adding a settable flag telling whether the event's duration
 * expired.
 */
using System;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.EventArgs
{
    /*************************************************/

    public interface IEventCancelledContextEventArgs : IEventContextEventArgs
    {
        bool IsDurationExpired { get; set; }
    }

    /*************************************************/
}
