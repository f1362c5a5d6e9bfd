/*
 * Holds the layout data a control unit exposes: the legacy configuration kept as OldConfiguration,
 * and settable lists of areas and buses.
 */
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Model;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Plant.Legacy;
using System.Collections.Generic;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Plant
{
  public interface IControlUnitTopology : IDataModel
  {
    ILegacyConfiguration OldConfiguration { get; set; }

    /// <summary>
    /// Both lists are settable and are List instances, so callers can replace them or edit them in
    /// place.
    /// </summary>
    List<IArea> PartialAreaListDataModel { get; set; }
    List<IBus> BusListDataModel { get; set; }
  }
}
