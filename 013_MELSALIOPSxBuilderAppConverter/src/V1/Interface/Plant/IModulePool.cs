namespace MELSALIO.PSxBuilder.AppConverter.V1.Interface.Plant
{
    using System.Collections.Generic;
    using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product;

    /// <summary>
    /// A pool of modules which is meant to help the user when creating a remote area
    /// </summary>
    public interface IModulePool : IScopedObject
    {
        /// <summary>
        /// Name under which the pool is offered when building a remote area.
        /// </summary>
        string Name { get; set; }

        List<IModulePackage> ModulePackageList { get; set; }
    }
}
