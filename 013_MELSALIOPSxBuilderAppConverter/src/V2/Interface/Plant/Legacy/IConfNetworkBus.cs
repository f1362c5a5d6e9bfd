/*
 * A legacy network bus with both an enum type and a string type, a name, its bus master, the
 * device list and an InfraProfile package.
 */
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Enum;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Plant.Legacy
{
  public interface IConfNetworkBus
  {
    BusTypeEnum EnumType { get; set; }
    string Type { get; set; }
    string Name { get; set; }
    IConfNetworkBusMaster BusMaster { get; set; }

    IConfPackageList DeviceList { get; set; }

    IConfPackage InfraProfile { get; set; }
  }
}
