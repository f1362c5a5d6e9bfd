/*
 * Each test makes its own Conf_ListNetworkBus, so no bus list carries over between tests, although
 * the builder is shared. Buses are made by BusConfigurationModel.CreateNewNetworkBus and then
 * added, renamed or deleted through the builder. The add and delete calls return
 * IBusValidationError objects: Result tells success and Messages holds the reasons, even when the
 * list is missing.
 */
using MELSALIO.PSxBuilder.ConfigurationBuilder.DataModel;
using MELSALIO.PSxBuilder.ConfigurationBuilder.Model;
using MELSALIO.PSxBuilder.ConfigurationBuilder.Validation;
using MELSALIO.PSxBuilder.Interface.Plant.Enum;
using MELSALIO.PSxBuilder.Interface.Plant.Legacy;
using MELSALIO.PSxBuilder.Interface.Plant.Validation;
using Xunit;

namespace MELSALIO.PSxBuilder.ConfigurationBuilder.Tests
{
    /// <summary>
    /// The network-bus editor of the configuration builder (023's screens call it).
    /// </summary>
    [Collection("Builder")]
    public class NetworkBusTests
    {
        private readonly ConfigurationBuilder _builder;

        public NetworkBusTests(BuilderFixture fixture)
        {
            _builder = fixture.Builder;
        }

        [Fact]
        public void NetworkBusIsAddedGivenAMasterAndDeleted()
        {
            IConfListNetworkBus busList = new Conf_ListNetworkBus();
            // Creating only names the bus from the list it will join: an empty list gives "New
            // Bus0".
            IConfNetworkBus bus = BusConfigurationModel.CreateNewNetworkBus(busList, BusTypeEnum.Ethernet);

            IBusValidationError added = _builder.AddNetworkBus(busList, bus);

            Assert.True(added.Result);
            Assert.Equal(new[] { bus }, busList.BusList);
            Assert.Equal("New Bus0", bus.Name);
            Assert.Equal("Ethernet", ((Conf_NetworkBus)bus).Type);
            Assert.NotNull(bus.DeviceList);

            // The master's bus, drop, rack and position are strings; UpdateBusMaster must store
            // this same instance.
            var master = new Conf_NetworkBusMaster(false) { AreaName = "Local", Bus = "0", Drop = "0", Rack = "0", Pos = "1", ModuleReference = "BMXP342020" };
            Assert.True(BusModel.UpdateBusMaster(bus, master));
            Assert.Same(master, bus.BusMaster);

            Assert.True(_builder.DeleteNetworkBus(busList, bus).Result);
            Assert.Empty(busList.BusList);
        }

        [Fact]
        public void BusUnderATakenNameIsRejectedWithItsValidationError()
        {
            IConfListNetworkBus busList = new Conf_ListNetworkBus();
            IConfNetworkBus first = BusConfigurationModel.CreateNewNetworkBus(busList, BusTypeEnum.Ethernet);
            _builder.AddNetworkBus(busList, first);
            // Created after the first bus is in the list, so its name moves on to "New Bus1".
            IConfNetworkBus second = BusConfigurationModel.CreateNewNetworkBus(busList, BusTypeEnum.Ethernet);
            _builder.AddNetworkBus(busList, second);
            Assert.Equal("New Bus1", second.Name);

            // The rename itself only refuses a name two buses already carry; the bus's validation reports the clash.
            Assert.True(_builder.RenameBus(busList, second, first.Name));
            BusValidationError validation = BusConfigurationModel.ValidateNetworkBus(busList, second);
            Assert.False(validation.Result);
            // BUS_NAME_NOT_UNIQUE is a format string, filled with the clashing name as the message
            // holds it.
            Assert.Contains(string.Format(BusValidationError.BUS_NAME_NOT_UNIQUE, first.Name), validation.Messages);
        }

        [Fact]
        public void BusIsNotAddedWithoutABusList()
        {
            IConfNetworkBus bus = new Conf_NetworkBus { Name = "Field A" };

            // A null list gives a failed result with a message naming the bus, not an exception.
            IBusValidationError added = _builder.AddNetworkBus(null, bus);

            Assert.False(added.Result);
            Assert.Contains("Error happened when adding network bus: Field A.", added.Messages);
        }
    }
}
