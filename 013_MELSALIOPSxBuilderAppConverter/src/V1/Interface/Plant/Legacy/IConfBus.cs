using System.Collections.Generic;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Plant.Enum;

namespace MELSALIO.PSxBuilder.AppConverter.V1.Interface.Plant.Legacy
{
    /// <summary>
    /// Legacy bus of the configuration file: a bus master with its drops and its islands.
    /// </summary>
    public interface IConfBus : IConfBusMxx, IConfBusSTB
    {
    }

    /// <summary>
    /// Legacy object used by the ATVBuilder
    /// </summary>
    public interface IConfBusMxx
    {
        /// <summary>
        /// Drops attached to this bus master.
        /// </summary>
        List<IConfDrop> Drop { get; set; }

        /// <summary>
        /// "Scanner/RTC" "RTC" "Modbus" "Profibus" "ProfiBusDP" "SY/MAX ET Ethernet" "Ethernet" "Modbus"
        /// </summary>
        string Type { get; set; }

        string Name { get; set; }

        /// <summary>
        /// "10" "100" "1000"
        /// </summary>
        string Num { get; set; }

        /// <summary>
        /// "PREMIUM" "TSXETY" "ETY" "MX ET" "QUANTUM" "X82"  "U60" "ATV28_CARD"
        /// </summary>
        string HeadPos { get; set; }
    }

    /// <summary>
    /// Legacy object used by the ATVBuilder
    /// </summary>
    public interface IConfBusSTB
    {
        /// <summary>
        /// Islands on the STB bus, in the order added.
        /// </summary>
        List<IConfIsland> Island { get; set; }

        /// <summary>
        /// Add a new island to the configuration and return its index in the configuration. The index is used for overachieving performance by avoiding lookup.
        /// </summary>
        int AddIsland(IConfIsland island);
    }

    public interface IConfListNetworkBus
    {
        /// <summary>
        /// Network buses defined in the legacy configuration.
        /// </summary>
        List<IConfNetworkBus> BusList { get; set; }
    }

    public interface IConfNetworkBus
    {
        /// <summary>
        /// We need this mirror for reading it with an xmlSerialize as we can't serialize enum directly yet
        /// </summary>
        BusTypeEnum EnumType { get; set; }

        /// <summary>
        /// String form of the bus type as written in the file.
        /// </summary>
        string Type { get; set; }
        string Name { get; set; }

        /// <summary>
        /// The module that masters the bus, with its devices and infrastructure profile.
        /// </summary>
        IConfNetworkBusMaster BusMaster { get; set; }
        IConfPackageList DeviceList{ get; set; }
        IConfPackage InfraProfile{ get; set; }
    }

    public interface IConfNetworkBusMaster
    {
        /// <summary>
        /// Location of the master module given as strings, as read from the file.
        /// </summary>
        string Bus { get; set; }
        string Drop { get; set; }
        string Rack { get; set; }
        string Pos { get; set; }
        string ModuleReference { get; set; }
        string AreaName { get; set; }
        /// <summary>
        /// Derived read-only values for display.
        /// </summary>
        string DisplayAreaName { get; }
        string DisplayModuleName { get; set; }
        string ModuleLocation { get; }
        /// <summary>
        /// Bus type of the master, matching EnumType of the bus.
        /// </summary>
        BusTypeEnum BusType { get; set; }
    }

    /// <summary>
    /// Master reached through a gateway bus, named by BusName.
    /// </summary>
    public interface IConfNetworkGatewayBusMaster : IConfNetworkBusMaster
    {
        /// <summary>
        /// Hides the inherited DisplayAreaName with its own getter.
        /// </summary>
        string DisplayAreaName { get; }
        string BusName { get; set; }
    }

    public interface IConfPackage
    {
        string ProfileName { get; set; }
        /// <summary>
        /// How many devices use this profile.
        /// </summary>
        int Quantity { get; set; }
    }
        

    public interface IConfPackageList
    {
        List<IConfPackage> DeviceList { get; set; }
    }
}
