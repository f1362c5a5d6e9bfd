using System;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.EventArgs
{
    /*************************************************/

    public interface IItemListEventArgs : IEventArgs
    {
        /// <summary>
        /// Get the changed item
        /// </summary>
        IItem Item { get; }
    }

    /*************************************************/
}
