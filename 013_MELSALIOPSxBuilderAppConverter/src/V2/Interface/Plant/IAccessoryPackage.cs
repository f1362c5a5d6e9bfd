/*
 * A package holding one accessory, combining IPackage of IAccessory with dynamic properties and a
 * full product list. It keeps a settable reference string and a list of further accessory
 * packages, so packages can nest.
 */
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;
using System.Collections.Generic;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product.Accessory;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product.Module;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Plant
{
    public interface IAccessoryPackage : IPackage<IAccessory> ,IDynamicPropertyList, IFullProductList
    {
        IAccessory Accessory { get; }
        string Reference { get; set; }
        List<IAccessoryPackage> AssociatedAccessoryList { get; set; }
    }
}
