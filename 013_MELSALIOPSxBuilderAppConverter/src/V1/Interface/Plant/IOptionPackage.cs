namespace MELSALIO.PSxBuilder.AppConverter.V1.Interface.Plant
{
    using System.Collections.Generic;
    using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product;
    using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product.Option;

    /// <summary>
    /// A package for an option in order to store its quantity
    /// </summary>
    public interface IOptionPackage : IPackage<IOption>, IScopedObject, IFullProductList
    {
        /// <summary>
        /// Convenience property to get the Object property cast as an IOption
        /// </summary>
        IOption Option { get; }

        /// <summary>
        /// The list of associated accessories
        /// </summary>
        List<IAccessoryPackage> AssociatedAccessoryList { get; set; }
    }
}
