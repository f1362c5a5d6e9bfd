using MELSALIO.Common.Interface.Product;
using System.Collections.Generic;

namespace MELSALIO.PSxBuilder.Interface.Plant
{
    /// <summary>
    /// Represent an Island in a Plant.It can be part of a Local Area or a Distributed Area.
    /// </summary>
    public interface IIsland : IDynamicPropertyList, IUniqueElement
    {
        /// <summary>
        ///   The name of the Area it belongs to 
        /// </summary>
        string AreaName { get; set; }

        /// <summary>
        /// List of segments contained in an Island.
        /// </summary>
        List<ISegment> SegmentList { get; set; }

        /// <summary>
        /// Statistics of the island
        /// </summary>
        IIslandStatistics Statistics { get; set; }

        /// <summary>
        /// Calculate Island statistics
        /// count Island modules and module pools if required (for global statistics) or not (for island datatooltip)
        /// </summary>
        /// <param name="countModulePool">True: consider also island module pools. False: ignore it</param>
        /// <returns></returns>
        IIslandStatistics CalculateIslandStatistics(bool countModulePool = false);
    }
}
