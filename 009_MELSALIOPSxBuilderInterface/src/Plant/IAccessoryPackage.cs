using System.Collections.Generic;
using MELSALIO.Common.Interface.Product;
using MELSALIO.PSxBuilder.Interface.Product;

namespace MELSALIO.PSxBuilder.Interface.Plant
{
    /// <summary>
    /// Represent a running accessory in a listpackage context
    /// </summary>
    public interface IAccessoryPackage : IPackage<IAccessory>, IDynamicPropertyList, IFullProductList
    {
        /// <summary>
        /// The accessory associated to the package
        /// </summary>
        IAccessory Accessory { get; }

        /// <summary>
        /// The reference of the accessory in the current running catalog
        /// </summary>
        string Reference { get; set; }

        /// <summary>
        /// The list of accessories associated with this accessory.
        /// They are added with this accessory to the list of accessory to select.
        /// </summary>
        List<IAccessoryPackage> AssociatedAccessoryList { get; set; }
    }
}
