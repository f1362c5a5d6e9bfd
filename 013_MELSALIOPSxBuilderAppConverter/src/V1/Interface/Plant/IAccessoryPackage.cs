/*
 * Declares an accessory package that is at once a package typed on IAccessory, a scoped object and
 * a full product list. It adds its accessory, a reference string and a settable list of further
 * accessory packages.
 */
using System.Collections.Generic;

using V1AutoConfig = MELSALIO.PSxBuilder.AppConverter.V1.Interface.AutoConfiguration;
using V1Prod = MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product;
using V1Acc = MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product.Accessory;
using V1Dev = MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product.Device;

namespace MELSALIO.PSxBuilder.AppConverter.V1.Interface.Plant
{
    public interface IAccessoryPackage
        : V1Prod.IPackage<V1Acc.IAccessory>
        , Product.IScopedObject
        , IFullProductList
    {
        #region Properties

        V1Acc.IAccessory Accessory { get; }

        string Reference { get; set; }

        List<IAccessoryPackage> AssociatedAccessoryList { get; set; }

        #endregion
    }
}
