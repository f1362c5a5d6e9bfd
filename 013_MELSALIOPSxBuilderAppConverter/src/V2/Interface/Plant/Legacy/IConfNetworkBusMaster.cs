/*
 * Locates a bus master through bus, drop, rack and position strings, plus a module reference and
 * an area name. DisplayAreaName and ModuleLocation are get-only, while DisplayModuleName and
 * BusType are settable.
 */
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Enum;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Plant.Legacy
{
  public interface IConfNetworkBusMaster
  {
    string Bus { get; set; }
    string Drop { get; set; }
    string Rack { get; set; }
    string Pos { get; set; }
    string ModuleReference { get; set; }
    string AreaName { get; set; }
    string DisplayAreaName { get; }
    string DisplayModuleName { get; set; }
    string ModuleLocation { get; }
    BusTypeEnum BusType { get; set; }
  }
}
