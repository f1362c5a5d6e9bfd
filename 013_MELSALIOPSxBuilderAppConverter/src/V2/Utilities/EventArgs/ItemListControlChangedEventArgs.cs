using System;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.EventArgs;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Utilities.EventArgs
{
    /// <summary>
    /// This class purpose is to provide useful information for event raised on list control
    /// </summary>
    public class ItemListControlChangedEventArgs : System.EventArgs, IItemListControlChangedEventArgs
    {
        /// <summary>
        /// Specify if something has been updated or not
        /// </summary>
        private bool _isItemListUpdated;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="isItemListUpdated">Update flag</param>
        public ItemListControlChangedEventArgs(Boolean isItemListUpdated)
        {
            // The flag is fixed at construction. No setter exists, so handlers cannot change what
            // the sender reported.
            _isItemListUpdated = isItemListUpdated;
        }

        /// <summary>
        /// Update flag
        /// </summary>
        public Boolean IsItemListUpdated
        {
            get { return _isItemListUpdated; }
        }
    }
}
