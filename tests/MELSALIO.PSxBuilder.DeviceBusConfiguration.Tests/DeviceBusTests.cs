/*
 * Exercises the device-bus screen view model over the configuration builder shared through
 * BuilderFixture. OpenScreen starts a new project and gives a new control unit an old-format
 * configuration holding the given buses. It selects that unit in the builder, registers each given
 * master as free in DictionnaryBusMasterBus, and then attaches a new screen to the unit's
 * network-bus data model. Tests act through the screen's commands and its column and cell view
 * models. They check the view models as well as the builder's NetworkBusList and its master-to-bus
 * dictionary.
 */
using System.Collections.Generic;
using System.Linq;
using MELSALIO.PSxBuilder.ConfigurationBuilder.DataModel;
using MELSALIO.PSxBuilder.ConfigurationBuilder.Tests;
using MELSALIO.PSxBuilder.ConfigurationBuilder.Validation;
using MELSALIO.PSxBuilder.DeviceBusConfiguration.Core.WorkItems.Root.Screens.ViewModel;
using MELSALIO.PSxBuilder.DeviceBusConfiguration.Core.WorkItems.Root.Screens.ViewModel.CellViewModel;
using MELSALIO.PSxBuilder.Interface.Plant;
using MELSALIO.PSxBuilder.Interface.Plant.Enum;
using MELSALIO.PSxBuilder.Interface.Plant.Legacy;
using MELSALIO.PSxBuilder.ProductCatalog.Core;
using MELSALIO.PSxBuilder.ProductCatalog.Product;
using Xunit;
using Builder = MELSALIO.PSxBuilder.ConfigurationBuilder.ConfigurationBuilder;

namespace MELSALIO.PSxBuilder.DeviceBusConfiguration.Tests
{
    /// <summary>
    /// The device-bus screen (023) editing the buses, bus masters and devices of the selected control unit through the
    /// configuration builder (020), as its view model does once the control-unit edition announces the unit.
    /// </summary>
    [Collection("Builder")]
    public class DeviceBusTests
    {
        private readonly BuilderFixture _fixture;
        /// <summary>
        /// The fixture's shared builder. Each OpenScreen resets its state through NewProject.
        /// </summary>
        private readonly Builder _builder;

        public DeviceBusTests(BuilderFixture fixture)
        {
            _fixture = fixture;
            _builder = fixture.Builder;
        }

        [Fact]
        public void NewBusBecomesAColumnOfTheControlUnitWithTheFirstFreeMaster()
        {
            Conf_NetworkBusMaster local = Master("Local", BusTypeEnum.Ethernet);
            Conf_NetworkBusMaster remote = Master("Remote 1", BusTypeEnum.Ethernet);
            DeviceBusConfigurationViewModel screen = OpenScreen(local, remote);

            // The argument picks the bus type. The new bus takes a free master, here local.
            screen.AddNewBusCommand.Execute("Ethernet");

            DeviceBusViewModel column = Assert.Single(screen.Buses);
            // The new bus is the builder's only bus, and the column wraps that same object.
            Assert.Equal(new[] { column.Model }, _builder.NetworkBusList);
            Assert.Same(local, column.Model.BusMaster);
            Assert.Same(column.Model, _builder.DictionnaryBusMasterBus[local]);
            // A master left free stays mapped to null.
            Assert.Null(_builder.DictionnaryBusMasterBus[remote]);
            // One cell per row (master, devices, network infrastructure) for the new column.
            Assert.Same(column.BusMaster, screen.BusElementList[0].GetViewModelFrom(column));
            Assert.Same(column.DeviceProfilList, screen.BusElementList[1].GetViewModelFrom(column));
            // The column also appears in the list filtered to Ethernet buses.
            Assert.Equal(new[] { column }, screen.BusesEthernet);
        }

        [Fact]
        public void MasterMovedToAnotherAreaIsClaimedAndTheOldOneFreedForTheNextBus()
        {
            Conf_NetworkBusMaster local = Master("Local", BusTypeEnum.Ethernet);
            Conf_NetworkBusMaster remote = Master("Remote 1", BusTypeEnum.Ethernet);
            DeviceBusConfigurationViewModel screen = OpenScreen(local, remote);
            screen.AddNewBusCommand.Execute("Ethernet");
            DeviceBusViewModel first = screen.Buses[0];
            // The area list offers both masters' areas plus "Gateway".
            Assert.Equal(new[] { "Local", "Remote 1", "Gateway" }, first.BusMaster.AreaList);

            // Setting the area moves the bus to the free master of that area, marks it as used,
            // and maps the old master back to null.
            first.BusMaster.LocatedArea = "Remote 1";

            Assert.Same(remote, first.Model.BusMaster);
            Assert.Same(first.Model, _builder.DictionnaryBusMasterBus[remote]);
            Assert.Null(_builder.DictionnaryBusMasterBus[local]);

            // The next new bus takes local, which is free again.
            screen.AddNewBusCommand.Execute("Ethernet");
            DeviceBusViewModel second = screen.Buses[1];
            Assert.Same(local, second.Model.BusMaster);
            // The first bus's master is no longer offered to the second, nor the second's to the first.
            Assert.Equal(new IConfNetworkBusMaster[] { local }, second.BusMaster.ModulesList);
            Assert.Equal(new IConfNetworkBusMaster[] { remote }, first.BusMaster.ModulesList);
        }

        [Fact]
        public void LoadedBusKeepsItsMasterSoItsDuplicateTakesAnotherWithCopiesOfItsDevices()
        {
            Conf_NetworkBusMaster used = Master("Local", BusTypeEnum.Ethernet);
            // Same area but another position, so "Local" holds two distinct masters.
            Conf_NetworkBusMaster free = Master("Local", BusTypeEnum.Ethernet, pos: "2");
            // The loaded bus already uses the first master and holds one package of three "Drives"
            // devices.
            IConfNetworkBus loaded = LoadedBus("Field A", used, new Conf_Package { ProfileName = "Drives", Quantity = 3 });
            DeviceBusConfigurationViewModel screen = OpenScreen(new[] { loaded }, used, free);
            DeviceBusViewModel source = Assert.Single(screen.Buses);
            // Attaching the screen maps the used master to the loaded bus, which leaves only the
            // second master free.
            Assert.Same(loaded, _builder.DictionnaryBusMasterBus[used]);

            // Duplicating appends a new bus that takes the free master and copies the source's
            // devices.
            screen.DuplicateBusCommand.Execute(source);

            DeviceBusViewModel duplicate = screen.Buses[1];
            Assert.Equal(new[] { loaded, duplicate.Model }, _builder.NetworkBusList);
            // The duplicate's name is generated, not copied from "Field A".
            Assert.Equal("New Bus0", duplicate.Name);
            Assert.Same(free, duplicate.Model.BusMaster);
            Assert.Same(duplicate.Model, _builder.DictionnaryBusMasterBus[free]);
            IConfPackage copied = Assert.Single(duplicate.Model.DeviceList.DeviceList);
            // The device package is a new object with equal values, so later edits to one bus do
            // not reach the other.
            Assert.NotSame(loaded.DeviceList.DeviceList[0], copied);
            Assert.Equal("Drives", copied.ProfileName);
            Assert.Equal(3, copied.Quantity);
            Assert.Equal(new[] { "Drives" }, duplicate.DeviceProfilList.SelectedList.Select(device => device.Name));
        }

        [Fact]
        public void DeviceRemovedFromAColumnLeavesTheBusOnce()
        {
            Conf_NetworkBusMaster master = Master("Local", BusTypeEnum.Ethernet);
            IConfNetworkBus loaded = LoadedBus("Field A", master,
                new Conf_Package { ProfileName = "Drives", Quantity = 3 }, new Conf_Package { ProfileName = "Valves", Quantity = 1 });
            DeviceListViewModel devices = OpenScreen(new[] { loaded }, master).Buses[0].DeviceProfilList;
            DeviceProfileViewModel drives = devices.SelectedList[0];

            devices.RemoveProfileCommand.Execute(drives);
            // The second removal of the same profile changes nothing, so only one device leaves
            // the bus.
            devices.RemoveProfileCommand.Execute(drives);

            // The removal reaches the model's own device list, not just the column.
            Assert.Equal(new[] { "Valves" }, loaded.DeviceList.DeviceList.Select(device => device.ProfileName));
            Assert.Equal(new[] { "Valves" }, devices.SelectedList.Select(device => device.Name));
        }

        [Fact]
        public void DeviceRemovedFromAColumnNoLongerFollowsARenamedProfile()
        {
            Conf_NetworkBusMaster master = Master("Local", BusTypeEnum.Ethernet);
            IConfNetworkBus loaded = LoadedBus("Field A", master, new Conf_Package { ProfileName = "Pumps", Quantity = 2 });
            DeviceListViewModel devices = OpenScreen(new[] { loaded }, master).Buses[0].DeviceProfilList;
            DeviceProfileViewModel pumps = devices.SelectedList[0];
            // Once removed, the view model no longer follows profile renames.
            devices.RemoveProfileCommand.Execute(pumps);

            // Rename goes through the ProfileManager singleton and returns true when it succeeds.
            Assert.True(ProfileManager.Instance.Rename("Pumps", new Profile { Name = "Pumps 2", CatalogName = "PACCatalog", CatalogFamily = "Device" }));

            Assert.Equal("Pumps", pumps.Name);
        }

        [Fact]
        public void ColumnRenamedToATakenNameReportsTheClashAndABadlyFormedNameIsRefused()
        {
            Conf_NetworkBusMaster master = Master("Local", BusTypeEnum.Ethernet);
            // The second bus has no master, so LoadedBus gives it a fresh "Local" master that is
            // not registered with the builder.
            DeviceBusConfigurationViewModel screen = OpenScreen(new[] { LoadedBus("Field A", master), LoadedBus("Field B", null) }, master);
            DeviceBusViewModel second = screen.Buses[1];

            // "@" makes the name badly formed. The set is refused, the old name stays, and no
            // error is recorded for "Name".
            second.Name = "Bus@1";
            Assert.Equal("Field B", second.Name);
            Assert.Equal(string.Empty, second["Name"]);

            // A name that is already taken is accepted into the model, but the clash is reported
            // through the "Name" error with the formatted message.
            second.Name = "Field A";
            Assert.Equal("Field A", second.Model.Name);
            Assert.Contains(string.Format(BusValidationError.BUS_NAME_NOT_UNIQUE, "Field A"), second["Name"]);
        }

        [Fact]
        public void LoadedBusMasterIsValidatedAgainstTheModulesOfItsArea()
        {
            Conf_NetworkBusMaster master = Master("Local", BusTypeEnum.Ethernet);
            DeviceBusViewModel column = OpenScreen(new[] { LoadedBus("Field A", master) }, master).Buses[0];

            // The column has just been built from the loaded plant: no bus was added, no master list refreshed yet.
            Assert.Equal(string.Empty, column["BusMaster"]);
            // The master cell's "CommunicationMaster" check is also clean for a master loaded with
            // its bus.
            Assert.Equal(string.Empty, column.BusMaster["CommunicationMaster"]);
        }

        /// <summary>
        /// A bus master module of the selected control unit, free, as the builder lists the bus-master modules of the
        /// unit's racks on selection (the shipped catalog marks no module as a bus master, so the entries are put in
        /// the builder's dictionary as it would).
        /// </summary>
        private static Conf_NetworkBusMaster Master(string area, BusTypeEnum type, string pos = "1")
        {
            // Bus, Drop and Rack are fixed at "0", so only Pos can tell two masters of the same
            // area apart, as in the duplicate test.
            return new Conf_NetworkBusMaster(false) { AreaName = area, Bus = "0", Drop = "0", Rack = "0", Pos = pos, ModuleReference = "BMXNOE0100", BusType = type };
        }

        private static IConfNetworkBus LoadedBus(string name, IConfNetworkBusMaster master, params Conf_Package[] devices)
        {
            // A null master is replaced by a new unregistered master in "Local", so a bus can be
            // loaded without one.
            var bus = new Conf_NetworkBus
            {
                Name = name,
                EnumType = BusTypeEnum.Ethernet,
                BusMaster = master ?? new Conf_NetworkBusMaster(false) { AreaName = "Local" },
                DeviceList = new Conf_PackageList()
            };
            // Devices keep the order given; with no devices, the device list stays empty.
            bus.DeviceList.DeviceList.AddRange(devices);
            return bus;
        }

        private DeviceBusConfigurationViewModel OpenScreen(params Conf_NetworkBusMaster[] masters)
        {
            // The overload for a unit with no buses.
            return OpenScreen(new IConfNetworkBus[0], masters);
        }

        /// <summary>
        /// A new project whose new control unit holds the given buses, selected in the builder with the given bus-master
        /// modules; the screen then takes the unit's bus list as on the control-unit edition's "ModelUpdated".
        /// </summary>
        private DeviceBusConfigurationViewModel OpenScreen(IEnumerable<IConfNetworkBus> buses, params Conf_NetworkBusMaster[] masters)
        {
            // NewProject clears whatever earlier tests left in the shared builder.
            _fixture.NewProject();
            IControlUnit controlUnit = _builder.CreateControlUnit();
            var configuration = new ConfigurationV3();
            configuration.NetworkBus.BusList.AddRange(buses);
            // The buses go into the unit as its old-format V3 configuration.
            controlUnit.OldConfiguration = configuration;
            Assert.True(_builder.SelectControlUnit(controlUnit));
            // Masters are registered after selection, because selection fills the dictionary from
            // the unit's racks. null marks a master as free, and attaching the screen maps each
            // master held by a loaded bus to that bus.
            foreach (Conf_NetworkBusMaster master in masters)
            {
                _builder.DictionnaryBusMasterBus[master] = null;
            }

            var screen = new DeviceBusConfigurationViewModel();
            // Attaching builds one column per bus of the unit's network-bus data model.
            screen.AttachModel(_builder.ControlUnitDataModel.NetworkBus);
            return screen;
        }
    }
}
