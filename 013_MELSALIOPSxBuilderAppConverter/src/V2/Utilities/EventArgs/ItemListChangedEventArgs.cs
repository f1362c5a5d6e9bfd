using System;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.EventArgs;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;
using System.Collections.Generic;


namespace MELSALIO.PSxBuilder.AppConverter.V2.Utilities.EventArgs
{
    /// <summary>
    /// This class purpose is to provide useful information for event raised on <see cref="IGeneralDataModel"/>
    /// </summary>
    public class ItemListChangedEventArgs : System.EventArgs, IItemListChangedEventArgs
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="changedItems">List of changed items</param>
        public ItemListChangedEventArgs(IEnumerable<IItem> changedItems)
        {
            // The sequence is stored as given, not copied. A lazy query is re-evaluated each time
            // consumers enumerate ChangedItems. Null is accepted.
            ChangedItems = changedItems;
        }

        /// <summary>
        /// Changed item
        /// </summary>
        public IEnumerable<IItem> ChangedItems { get; private set; }
    }
}
