using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Event;
using System.Collections.Generic;


namespace MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Event
{
    /// <summary>
    /// This class is aimed to manipulate list of event pattern to be used to enable an <see cref="IEventManager"/> instance.
    /// </summary>
    public class EventEnabler : IEventEnabler
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="patterns">List of <paramref name="IEventPattern"/></param>
        public EventEnabler(params IEventPattern[] patterns)
        {
            // The params array is copied into a new list, so later changes to the caller's array
            // are not seen. Calling with no patterns gives an empty list.
            EventEnabledList = new List<IEventPattern>(patterns);
        }

        /// <summary>
        /// List of event pattern
        /// </summary>
        public List<IEventPattern> EventEnabledList { get; set; }
    }
}
