
namespace MELSALIO.PSxBuilder.AppConverter.V1.Interface.Plant
{
    using System.Collections.Generic;
    using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product;

    /// <summary>
    /// Base interface for any container than can contain modules
    /// </summary>
    public interface IModuleContainer : IModulePoolContainer, IScopedObject
    {
        /// <summary>
        /// Modules and accessories are stored as packages so each entry carries its own quantity.
        /// </summary>
        List<IModulePackage> ModulePackageList { get; set; }
        List<IAccessoryPackage> AccessoryPackageListDataModel { get; set; }
    }
}
