/*
 * Event data with one read-only flag, fixed at construction, that tells handlers whether the item
 * list was updated when the list control changed.
 */
using System;
using MELSALIO.Common.Interface.EventArgs;

namespace MELSALIO.Common.Utilities
{
    public class ItemListControlChangedEventArgs : System.EventArgs, IItemListControlChangedEventArgs
    {
        private bool _isItemListUpdated;
        public ItemListControlChangedEventArgs(bool isItemListUpdated)
        {
            _isItemListUpdated = isItemListUpdated;
        }
        public bool IsItemListUpdated
        {
            get
            {
                return _isItemListUpdated;
            }
        }
    }
}
