/*
 * Holds an event's family, type, display flag, time and duration. Duration is an int, so
 * EventDuration values need a cast.
 */
using System;

namespace MELSALIO.Common.Interface.Event
{
    public interface IEventCharacteristics
    {
        string Family { get; set; }

        EventType Type { get; set; }
        bool IsDisplayed { get; set; }
        DateTime Time { get; set; }
        int Duration { get; set; }
    }
}
