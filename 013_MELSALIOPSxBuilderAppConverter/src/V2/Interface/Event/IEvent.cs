using System;
using System.Collections.Generic;
using System.Linq;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.EventArgs;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Event
{
    /// <summary>
    /// Callback run when an event is raised or cancelled; the context argument is optional and may
    /// be null.
    /// </summary>
    public delegate void OnEventDelegate(IEvent theEvent, IEventContextEventArgs theEventContext = null);

    /*************************************************/

    public enum EventType
    {
        Error,
        Warning,
        Information,
        Recommendation,
        Navigation,
        Action,
        Query,
        Notification
    }

    /*************************************************/

    public interface IEvent : IEventMessage, IEventCharacteristics, IEventLocation
    {
        IEventArgs EventArgs { get; set; }

        /// <summary>
        /// Gets the Event path, built from its location and its type. ClassName/ModuleName/Type
        /// </summary>
        string EventPath { get; }

        /// <summary>
        /// Condition checked before raising; it can be null when no condition is set.
        /// </summary>
        Func<bool> IsValid { get; set; }

        /// <summary>
        /// Hands the event to the event manager, which may show it, drop it or mask it depending on
        /// its type.
        /// </summary>
        void Raise();

        void Clear();

        /// <summary>
        /// Callback run when the event is raised.
        /// </summary>
        OnEventDelegate OnEventRaised { get; set; }

        /// <summary>
        /// Callback run when the event is cancelled.
        /// </summary>
        OnEventDelegate OnEventCancelled { get; set; }
    }

    /*************************************************/

    public interface IEventPattern : IEvent
    {
        /// <summary>
        /// Type given as text, matched against the Type part of an EventPath.
        /// </summary>
        string Type { get; set; }

        /// <summary>
        /// True when a path of the form ClassName/ModuleName/Type fits this pattern.
        /// </summary>
        bool IsEventPathMatching(string path);
    }

    /// <summary>
    /// Text shown for an event.
    /// </summary>
    public interface IEventMessage
    {
        string Message { get; set; }

        string Tooltip { get; set; }
    }

    public interface IEventCharacteristics
    {
        /// <summary>
        /// Displayed title of the event in the UI
        /// </summary>
        string Family { get; set; }

        /// <summary>
        /// Define the event type
        /// </summary>
        EventType Type { get; set; }

        /// <summary>
        /// Define if the event must be displayed in UI or hidden
        /// </summary>
        bool IsDisplayed { get; set; }

        /// <summary>
        /// Time when the event was raised
        /// </summary>
        DateTime Time { get; set; }

        /// <summary>
        /// Duration of the event in seconds
        /// </summary>
        int Duration { get; set; }
    }

    /// <summary>
    /// Where an event comes from; ClassName and ModuleName are used to build EventPath.
    /// </summary>
    public interface IEventLocation
    {
        /// <summary>
        /// Gets or sets the subsystem name (UI, PAT, etc..)
        /// </summary>
        string ModuleName { get; set; }

        /// <summary>
        /// Gets or sets the Service which has defined the event
        /// </summary>
        string ClassName { get; set; }
    }

    /// <summary>
    /// A subscriber is sent only the raised events that match one of these patterns.
    /// </summary>
    public interface IEventEnabler
    {
        /// <summary>
        /// The list of enabled events
        /// </summary>
        List<IEventPattern> EventEnabledList { get; set; }
    }

    /*************************************************/


}
