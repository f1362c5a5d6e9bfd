using System.Collections.Generic;
using MELSALIO.PSxBuilder.Interface.Product;
using MELSALIO.Common.Interface.Product;

namespace MELSALIO.PSxBuilder.Interface.Plant
{
    /// <summary>
    /// A Drop representation. It can be part of a Local Area or a Drop Area.
    /// </summary>
    public interface IDrop : IModulePoolContainer, IUniqueElement, IDynamicPropertyList
    {
        /// <summary>
        /// Name of the area to which this drop is associated.
        /// </summary>
        string AreaName
        {
            get;
            set;
        }

        /// <summary>
        /// A list of the spare rack contained in a drop.
        /// </summary>
        List<IRackPackage> RackList
        {
            // Racks of the drop; see IRackPackage for slot and power data.
            get;
            set;
        }

        /// <summary>
        /// Other devices of the drop
        /// </summary>
        List<IProductPackage> MiscProductList
        {
            // Products that are neither racks nor modules.
            get;
            set;
        }
    }
}
