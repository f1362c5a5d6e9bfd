/*
 * One network bus: its type given both as an enum and as a string, the bus master, the device
 * profile list and InfraProfile.
 */
namespace MELSALIO.PSxBuilder.Interface.Plant.Legacy
{
    public interface IConfNetworkBus
    {
        Enum.BusTypeEnum EnumType { get; set; }

        string Type { get; set; }
        string Name { get; set; }
        IConfNetworkBusMaster BusMaster { get; set; }
        IConfPackageList DeviceList { get; set; }
        IConfPackage InfraProfile { get; set; }
    }
}
