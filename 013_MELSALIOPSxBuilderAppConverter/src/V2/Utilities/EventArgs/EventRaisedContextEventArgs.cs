using System;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.EventArgs;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Model;


namespace MELSALIO.PSxBuilder.AppConverter.V2.Utilities.EventArgs
{
    /// <summary>
    /// Event context when event is raised.
    /// </summary>
    public class EventRaisedContextEventArgs : IEventContextEventArgs
    {
        /// <summary>
        /// Flag that indicates if event has been raised.
        /// </summary>
        public bool IsRaised
        {
            // Always true for this type, as opposed to EventCancelledContextEventArgs, whose
            // IsRaised is always false. Consumers can branch on this flag alone.
            get { return true; }
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        public EventRaisedContextEventArgs()
        {
        }
   }
}
