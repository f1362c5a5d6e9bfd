using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Product
{
    /// <summary>
    /// Type of delegate.
    /// This delegate is called by an item when its Availability is changed.
    /// It will be linked to item manager
    /// </summary>
    public delegate void NotifyItemStatusChangeDelegate(IItem item);
}
