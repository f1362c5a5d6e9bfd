using System;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.EventArgs;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Model;


namespace MELSALIO.PSxBuilder.AppConverter.V2.Utilities.EventArgs
{
    /// <summary>
    /// This class purpose is to provide useful information for event raised on <see cref="IGeneralDataModel"/>
    /// </summary>
    public class ItemListEventArgs : System.EventArgs, IItemListEventArgs
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="item">Item</param>
        public ItemListEventArgs(IItem item)
        {
            // Null is accepted. The private setter keeps the item fixed after construction.
            Item = item;
        }

        /// <summary>
        /// Item
        /// </summary>
        public IItem Item { get; private set; }
    }
}
