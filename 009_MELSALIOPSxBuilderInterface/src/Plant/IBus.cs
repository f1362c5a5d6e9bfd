using MELSALIO.Common.Interface.Product;
using System.Collections.Generic;

namespace MELSALIO.PSxBuilder.Interface.Plant
{
    /// <summary>
    /// Represents the networks of the configurator
    /// </summary>
    public interface IBus : IDynamicPropertyList
    {
        /// <summary>
        /// List of IIsland in the bus
        /// </summary>
        List<IIsland> IslandListDataModel { get; set; }
    }
}
