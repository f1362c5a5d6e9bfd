/*
 * An island groups segments under an area name and keeps a settable statistics object.
 */
using System.Collections.Generic;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Plant
{
  public interface IIsland : IDynamicPropertyList, IUniqueElement
  {
    string AreaName { get; set; }

    List<ISegment> SegmentList { get; set; }
    IIslandStatistics Statistics { get; set; }

    /// <summary>
    /// countModulePool defaults to false; the result has the same type as the Statistics property.
    /// </summary>
    IIslandStatistics CalculateIslandStatistics(bool countModulePool = false);
  }
}
