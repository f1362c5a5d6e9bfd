namespace MELSALIO.Common.Utilities
{
    using MELSALIO.Common.Interface.EventArgs;

    /// <summary>
    /// Represents the EventArgs relative to the cancellation of an event.
    /// </summary>
    public class EventCancelledContextEventArgs : IEventCancelledContextEventArgs
    {
        #region Properties (2) 

        /// <summary>
        /// Indicates whether the event was cancelled because its duration has expired.
        /// </summary>
        public bool IsDurationExpired { get; set; }

        /// <summary>
        /// Indicates whether the event was raised.
        /// Here, it's always false.
        /// </summary>
        public bool IsRaised
        {
            // Always false, which separates these args from EventRaisedContextEventArgs.
            get { return false; }
        }

        #endregion Properties 

        #region Constructors (1) 

        /// <summary>
        /// Initializes a new instance of 
        /// <see cref="EventCancelledContextEventArgs"/> with the specified
        /// IsDurationExpired attribute value.
        /// </summary>
        /// <param name="isDurationExpired">
        /// Defines whether the duration of the event is over.
        /// </param>
        public EventCancelledContextEventArgs(bool isDurationExpired = false)
        {
            // Defaults to false, meaning the event was cancelled for a reason other than its
            // duration running out.
            IsDurationExpired = isDurationExpired;
        }
        #endregion Constructors 
    }
}
