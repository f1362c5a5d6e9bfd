/*
 * A legacy island with an area name, segments, a length, NbModulesConfigured and an integer
 * IslandKey.
 */
using System.Collections.Generic;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Plant.Legacy
{
  public interface IConfIsland : ILocalizedItem
  {
    List<IConfSegment> Segment { get; set; }
    float Length { get; set; }
    int NbModulesConfigured { get; set; }
    int IslandKey { get; set; }
  }
}
