/*
 * Scoped object with a settable Position, option and accessory package lists, and a per-product
 * count map.
 */
namespace MELSALIO.PSxBuilder.AppConverter.V1.Interface.Plant
{
    using System.Collections.Generic;
    using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product;

    public interface ITopologyObject : IScopedObject, IFullProductList
    {
        int Position { get; set; }
        List<IOptionPackage> AssociatedOptionList { get; set; }

        List<IAccessoryPackage> AssociatedAccessoryList { get; set; }
    }
}
