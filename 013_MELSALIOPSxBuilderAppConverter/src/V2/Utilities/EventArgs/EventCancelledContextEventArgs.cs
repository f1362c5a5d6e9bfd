using System;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.EventArgs;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Model;


namespace MELSALIO.PSxBuilder.AppConverter.V2.Utilities.EventArgs
{
    /// <summary>
    /// Event context when event is cancelled.
    /// </summary>
    public class EventCancelledContextEventArgs : IEventCancelledContextEventArgs
    {
        /// <summary>
        /// Set only from the constructor argument, which defaults to false.
        /// </summary>
        public bool IsDurationExpired { get; set; }

        /// <summary>
        /// Flag that indicates if event has been raised.
        /// </summary>
        public bool IsRaised
        {
            // Always false for this type. EventRaisedContextEventArgs always returns true, so
            // consumers can tell a cancellation from a raise through IsRaised alone.
            get { return false; }
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        public EventCancelledContextEventArgs( bool isDurationExpired = false)
        {
            IsDurationExpired = isDurationExpired;
        }
   }
}
