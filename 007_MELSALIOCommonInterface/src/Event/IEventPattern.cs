/*
 * An event that serves as a filter and is matched against event paths.
 */
using System;

namespace MELSALIO.Common.Interface.Event
{
    public interface IEventPattern : IEvent, IEventMessage, IEventCharacteristics, IEventLocation
    {
        /// <summary>
        /// This string Type hides the inherited EventType Type. Through an IEventPattern reference
        /// the string one is used, and the enum one only after a cast to IEventCharacteristics.
        /// </summary>
        string Type { get; set; }

        bool IsEventPathMatching(string path);
    }

}
