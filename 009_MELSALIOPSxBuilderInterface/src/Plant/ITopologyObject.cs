using MELSALIO.Common.Interface.Product;
using System.Collections.Generic;

namespace MELSALIO.PSxBuilder.Interface.Plant
{
    /// <summary>
    /// Position is one-based, so the first object has Position 1.
    /// </summary>
    public interface ITopologyObject : IDynamicPropertyList, IFullProductList
    {
        /// <summary>
        /// Current position , will be one or higher depending on the root object
        /// </summary>
        int Position { get; set; }

        /// <summary>
        /// The list of options associated to the device.
        /// </summary>
        List<IOptionPackage> AssociatedOptionList { get; set; }

        /// <summary>
        /// The list of accessories associated to the device.
        /// </summary>
        List<IAccessoryPackage> AssociatedAccessoryList { get; set; }
    }
}
