#region Using Directives

using System.Collections.Generic;
using MELSALIO.Common.Interface.Event;

#endregion

namespace MELSALIO.Common.Utilities
{
    /// <summary>
    ///The enabler which processes the raised events only if they are in accordance with the enabled list.
    /// </summary>
    public class EventEnabler : IEventEnabler
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EventEnabler" /> class.
        /// </summary>
        /// <param name="patterns">The patterns which enable the <see cref="IEvent" /> raised.</param>
        public EventEnabler(params IEventPattern[] patterns)
        {
            // A null params array throws here; calling with no arguments gives an empty list that
            // matches nothing.
            EventEnabledList = new List<IEventPattern>(patterns);
        }

        /// <summary>
        /// Read by the manager under its own lock, so replacing or editing this list while events
        /// are raised is not synchronized.
        /// </summary>
        public List<IEventPattern> EventEnabledList { get; set; }
    }
}
