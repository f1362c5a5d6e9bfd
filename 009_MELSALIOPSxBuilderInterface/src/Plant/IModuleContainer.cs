using MELSALIO.Common.Interface.Product;
using System.Collections.Generic;

namespace MELSALIO.PSxBuilder.Interface.Plant
{
    /// <summary>
    /// Represent all the devices of a plant
    /// </summary>
    public interface IModuleContainer : IModulePoolContainer, IDynamicPropertyList
    {
        /// <summary>
        /// list of modules
        /// </summary>
        List<IModulePackage> ModulePackageList
        {
            // Modules that have a slot, as opposed to AssociatedModulePool, whose modules have
            // none.
            get; set;
        }

        /// <summary>
        /// <see cref="IAccessoryPackage"/> for more.
        /// </summary>
        List<IAccessoryPackage> AccessoryPackageListDataModel
        {
            // Accessories of the container itself, not of its modules.
            get; set;
        }
    }
}
