/*
 * Event arguments exposing the changed items through a read-only enumerable.
 */
using System.Collections.Generic;
using MELSALIO.Common.Interface.Product;

namespace MELSALIO.Common.Interface.EventArgs
{
    public interface IItemListChangedEventArgs : IEventArgs
    {
        IEnumerable<IItem> ChangedItems { get; }
    }
}
