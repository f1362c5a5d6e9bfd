using System.Collections.Generic;
using MELSALIO.PSxBuilder.Interface.Product.Module;
using MELSALIO.Common.Interface.Product;
using MELSALIO.PSxBuilder.Interface.Product;

namespace MELSALIO.PSxBuilder.Interface.Plant
{
    /// <summary>
    /// Represent a used module from a running product catalog in the plant.
    /// </summary>
    public interface IModulePackage : IPackage<IModule>, IDynamicPropertyList, IFullProductList
    {
        /// <summary>
        /// Get the module.
        /// </summary>
        IModule Module { get; }

        /// <summary>
        /// Get Module 's Reference
        /// </summary>
        string Reference { get; set; }

        /// <summary>
        /// The default option list of the module.
        /// These options (if modifiable) are added to the list of option of the module package.
        /// </summary>
        List<IOptionPackage> AssociatedOptionList { get; set; }

        /// <summary>
        /// The default accessory list of the module.
        /// These accessories (if modifiable) are added to the list of accessory of the module package.
        /// </summary>
        List<IAccessoryPackage> AssociatedAccessoryList { get; set; }

        /// <summary>
        /// The default device list of the module.
        /// These devices (if modifiable) are added to the list of device of the module package.
        /// </summary>
        List<IProductPackage> AssociatedDeviceList { get; set; }

        /// <summary>
        /// The power consumption of this module
        /// </summary>
        int PowerConsumption
        {
            // Read-only, because it comes from the module data.
            get;
        }

        /// <summary>
        /// The origin of this module
        /// </summary>
        string Origin { get; }

        /// <summary>
        /// The module's CategoryGroup
        /// </summary>
        string CategoryGroup
        {
            // Category is grouped under CategoryGroup, and both can be set per package.
            get;
            set;
        }

        /// <summary>
        /// The module's category
        /// </summary>
        string Category
        {
            get;
            set;
        }
    }
}
