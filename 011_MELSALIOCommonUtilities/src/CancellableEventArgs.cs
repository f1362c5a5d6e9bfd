namespace MELSALIO.Common.Utilities
{
    using MELSALIO.Common.Interface.EventArgs;

    /// <summary>
    /// Represents the EventArgs that can be cancelled.
    /// </summary>
    public class CancellableEventArgs : ICancellableEventArgs
    {
        #region Properties (1) 

        /// <summary>
        /// Indicates whether the event should be cancelled or not.
        /// </summary>
        public bool Cancel { get; set; }

        #endregion Properties 
    }
}
