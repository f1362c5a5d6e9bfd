using System;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.EventArgs
{
    /*************************************************/

    #region Interface

    /// <summary>
    /// Interface implement by others interface to use with IEventConverter to get the path of EventArgs.
    /// </summary>
    public interface ICancellableEventArgs
    {
        /// <summary>
        /// Set to true by a handler to stop the action from going on.
        /// </summary>
        bool Cancel { get; set; }
    }




    #endregion
}
