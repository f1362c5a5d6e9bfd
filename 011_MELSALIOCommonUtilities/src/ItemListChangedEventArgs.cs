/*
 * Event data carrying the items whose list changed. The sequence is stored as passed, not copied,
 * and cannot be replaced after construction.
 */
using System.Collections.Generic;
using MELSALIO.Common.Interface.EventArgs;
using MELSALIO.Common.Interface.Product;
using System;

namespace MELSALIO.Common.Utilities
{
    public class ItemListChangedEventArgs : System.EventArgs, IItemListChangedEventArgs
    {
        public ItemListChangedEventArgs(IEnumerable<IItem> changedItems)
        {
            ChangedItems = changedItems;
        }

        public IEnumerable<IItem> ChangedItems { get; private set; }
    }
}
