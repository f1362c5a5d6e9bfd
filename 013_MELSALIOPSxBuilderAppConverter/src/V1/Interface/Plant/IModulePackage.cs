namespace MELSALIO.PSxBuilder.AppConverter.V1.Interface.Plant
{
    using System.Collections.Generic;
    using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product;
    using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product.Module;

    /// <summary>
    /// Object used to store information about modules in racks or segments
    /// </summary>
    public interface IModulePackage : IPackage<IModule>, IScopedObject, IFullProductList
    {
        /// <summary>
        /// Convenience property to get the Object property cast as an IModule
        /// </summary>
        IModule Module { get; }

        /// <summary>
        /// The name of the module instance
        /// </summary>
        string Reference { get; set; }

        /// <summary>
        /// The list of associated options
        /// </summary>
        List<IOptionPackage> AssociatedOptionList { get; set; }

        /// <summary>
        /// The list of associated accessories
        /// </summary>
        List<IAccessoryPackage> AssociatedAccessoryList { get; set; }

        /// <summary>
        /// The list of devices related to the current module.
        /// For instance, it may contain expert devices associated to a management device
        /// </summary>
        List<IProductPackage> AssociatedDeviceList { get; set; }

        /// <summary>
        /// The power consumption of the module
        /// </summary>
        int PowerConsumption { get; }
    }
}
