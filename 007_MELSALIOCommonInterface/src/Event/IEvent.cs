/*
 * Describes an event that has message, characteristics and location, plus arguments, a validity
 * check and callbacks run when it is raised or cancelled.
 */
using MELSALIO.Common.Interface.EventArgs;
using System;

namespace MELSALIO.Common.Interface.Event
{
#pragma warning disable RCS1110 // Declare type inside namespace.
    /// <summary>
    /// The context argument defaults to null, so a handler has to cope with being called without
    /// one.
    /// </summary>
    public delegate void OnEventDelegate(IEvent theEvent, IEventContextEventArgs theEventContext = null);
#pragma warning restore RCS1110 // Declare type inside namespace.

    public interface IEvent : IEventMessage, IEventCharacteristics, IEventLocation
    {
        IEventArgs EventArgs { get; set; }

        string EventPath { get; }

        Func<bool> IsValid { get; set; }

        OnEventDelegate OnEventRaised { get; set; }

        OnEventDelegate OnEventCancelled { get; set; }

        void Raise();

        void Clear();
    }
}
