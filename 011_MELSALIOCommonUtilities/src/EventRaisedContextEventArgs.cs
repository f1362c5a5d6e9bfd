namespace MELSALIO.Common.Utilities
{
    using MELSALIO.Common.Interface.EventArgs;

    /// <summary>
    /// Represents the EventArgs relative to the raise of an event.
    /// </summary>
    public class EventRaisedContextEventArgs : IEventContextEventArgs
    {
        #region Properties (1) 

        /// <summary>
        /// Indicates whether the event was raised. Here, it's always true.
        /// </summary>
        public bool IsRaised
        {
            // Always true, so handlers can tell raised context args apart from cancelled ones.
            get { return true; }
        }

        #endregion Properties 
    }
}
