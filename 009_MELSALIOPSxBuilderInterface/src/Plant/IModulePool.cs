using MELSALIO.Common.Interface.Product;
using System.Collections.Generic;

namespace MELSALIO.PSxBuilder.Interface.Plant
{
    /// <summary>
    /// Modules pool holds a list of modules packages with their configuration, but without a slot
    /// </summary>
    public interface IModulePool : IDynamicPropertyList
    {
        /// <summary>
        /// Get or set the name of the module pool.
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// The list of modules packages in the module pool.
        /// </summary>
        List<IModulePackage> ModulePackageList { get; set; }
    }
}
