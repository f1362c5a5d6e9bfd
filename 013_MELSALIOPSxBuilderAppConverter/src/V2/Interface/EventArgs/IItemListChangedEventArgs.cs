using System;
using System.Collections.Generic;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.EventArgs
{
    /*************************************************/

    public interface IItemListChangedEventArgs : IEventArgs
    {
        /// <summary>
        /// // Get the list of the changed items
        /// Note that null or empty list may be received.
        /// </summary>
        IEnumerable<IItem> ChangedItems { get; }
    }

    /*************************************************/
}
