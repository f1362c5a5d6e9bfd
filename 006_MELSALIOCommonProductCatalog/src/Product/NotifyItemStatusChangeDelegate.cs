using MELSALIO.Common.Interface.Product;

namespace MELSALIO.Common.ProductCatalog.Product
{
    /// <summary>
    /// This delegate is used to let others subscribe to a change in item status.
    /// </summary>
    public delegate void NotifyItemStatusChangeDelegate( IItem item );
}
