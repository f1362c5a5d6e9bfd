/*
 * Marks a product as an accessory through IAccessory; it adds no members beyond the Product base.
 */
#region Using directives

using MELSALIO.Common.Interface.Product;
using MELSALIO.PSxBuilder.ProductCatalog.Product;

#endregion

namespace MELSALIO.PSxBuilder.ProductCatalog.Product.Accessory
{
    #region Class Accessory

    public class Accessory : Product, IAccessory
    {
    }

    #endregion
}
