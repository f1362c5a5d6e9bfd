using System.Collections.Generic;
using MELSALIO.PSxBuilder.Interface.Product.Option;
using MELSALIO.Common.Interface.Product;
using MELSALIO.PSxBuilder.Interface.Product;

namespace MELSALIO.PSxBuilder.Interface.Plant
{
    /// <summary>
    /// Represent a used option from a running product catalog in the plant.
    /// </summary>
    public interface IOptionPackage : IPackage<IOption>, IDynamicPropertyList, IFullProductList
    {
        /// <summary>
        /// Get or set the option.
        /// </summary>
        IOption Option { get; }

        /// <summary>
        /// The list of accessories associated with this option.
        /// They are added with this option to the list of accessory to select.
        /// </summary>
        List<IAccessoryPackage> AssociatedAccessoryList { get; set; }
    }
}
