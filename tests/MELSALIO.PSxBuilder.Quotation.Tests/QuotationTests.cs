/*
 * Checks how the QuotationModel turns a plant announced on the application's event bus into an
 * item hierarchy. Each test builds a PlantDataModel by hand, and Quote raises the plant edition's
 * "ModelUpdated" notification with it. Quote then captures the item carried by the "Update" action
 * tagged with the quotation module's name. The expected tree is a root, then one item per control
 * unit (Location is its name), then one per area, then the products with summed quantities, in the
 * order they first appear. The tests share the bus and environment, so they run in the
 * "Environment" collection.
 */
using System.Linq;
using MELSALIO.Common.Interface.Event;
using MELSALIO.Common.Interface.EventArgs;
using MELSALIO.Common.Interface.Product;
using MELSALIO.Common.Utilities;
using MELSALIO.Common.Utilities.EventArgs;
using MELSALIO.PSxBuilder.ConfigurationBuilder.DataModel;
using MELSALIO.PSxBuilder.ProductCatalog.Plant;
using MELSALIO.PSxBuilder.Quotation.Core.WorkItems.Root.Screens;
using MELSALIO.PSxBuilder.Resources;
using MELSALIO.PSxBuilder.Tests;
using Xunit;

namespace MELSALIO.PSxBuilder.Quotation.Tests
{
    [Collection("Environment")]
    public class QuotationTests
    {
        public QuotationTests()
        {
            // Reading Instance makes the shared test environment exist before the quotation model
            // is created.
            var environment = TestBuilderEnvironment.Instance;
        }

        /// <summary>
        /// A plant announced by the plant edition reaches the bill of material as the quotation's item hierarchy:
        /// one group per control unit, one area per drop, equal references counted together.
        /// </summary>
        [Fact]
        public void PlantUpdateIsRebuiltIntoTheItemHierarchyAndSentToTheBillOfMaterial()
        {
            var rack = new Conf_Rack { Ref = "BMXXBP0800" };
            rack.Module.Add(new Conf_Module { Ref = "BMXDDI1602" });
            rack.Module.Add(new Conf_Module { Ref = "BMXDDI1602" });
            rack.Module.Add(new Conf_Module { Ref = "BMXDDO1602" });
            var drop = new Conf_Drop { AreaName = "Hall" };
            drop.Rack.Add(rack);
            var bus = new Conf_Bus();
            bus.Drop.Add(drop);
            var configuration = new ConfigurationV3();
            configuration.Bus.Add(bus);
            var controlUnit = new ControlUnitDataModel { Name = "Line1" };
            controlUnit.OldConfiguration = configuration;
            var plant = new PlantDataModel();
            plant.ControlUnits.Add(controlUnit);

            // The plant is one unit, one area and one rack holding DDI, DDI, DDO, so the area
            // lists the rack once, BMXDDI1602 with quantity 2 and BMXDDO1602 with 1.
            IItem sent = Quote(plant);

            Assert.NotNull(sent);
            IItem unit = Assert.Single(sent.Items);
            Assert.Equal("Line1", unit.Location);
            IItem area = Assert.Single(unit.Items);
            Assert.Equal("Hall", area.Location);
            Assert.Equal(new[] { "BMXXBP0800:1", "BMXDDI1602:2", "BMXDDO1602:1" },
                area.Items.Select(item => item.Reference + ":" + item.Quantity).ToArray());
        }

        /// <summary>
        /// Drops of one area are counted in one area item; a control unit without a bus gets no group.
        /// </summary>
        [Fact]
        public void DropsOfOneAreaShareTheirAreaAndAControlUnitWithoutBusIsLeftOut()
        {
            // Two drops, each with its own BMXXBP0400 rack, both in "Hall": they fold into one
            // area item, so the rack is counted 2.
            var bus = new Conf_Bus();
            foreach (string module in new[] { "BMXP342020", "BMXCRA31200" })
            {
                var rack = new Conf_Rack { Ref = "BMXXBP0400" };
                rack.Module.Add(new Conf_Module { Ref = module });
                var drop = new Conf_Drop { AreaName = "Hall" };
                drop.Rack.Add(rack);
                bus.Drop.Add(drop);
            }
            var configuration = new ConfigurationV3();
            configuration.Bus.Add(bus);
            var plant = new PlantDataModel();
            // "Empty" has a configuration without a bus; the Single below shows it gets no group.
            plant.ControlUnits.Add(new ControlUnitDataModel { Name = "Empty", OldConfiguration = new ConfigurationV3() });
            plant.ControlUnits.Add(new ControlUnitDataModel { Name = "Line1", OldConfiguration = configuration });

            IItem sent = Quote(plant);

            IItem unit = Assert.Single(sent.Items);
            Assert.Equal("Line1", unit.Location);
            IItem area = Assert.Single(unit.Items);
            Assert.Equal(new[] { "BMXXBP0400:2", "BMXP342020:1", "BMXCRA31200:1" },
                area.Items.Select(item => item.Reference + ":" + item.Quantity).ToArray());
        }

        /// <summary>
        /// The quotation model hearing the plant edition's update; the hierarchy it sends to the bill of material.
        /// </summary>
        private static IItem Quote(PlantDataModel plant)
        {
            IItem sent = null;
            // The handler keeps the Data of the model event args, cast to IItem; it is subscribed
            // before the quotation exists so no Update can be missed.
            var update = new EventEnabler(new EventPattern(EventType.Action, "Update",
                (e, c) => sent = (IItem)((IModelEventArgs)e.EventArgs).Data, Constants.Quotation_MODULE_NAME));
            ApplicationContext.EventManager.Subscribe(update);
            try
            {
                // The quotation is created just before the raise so that its own subscription
                // hears this plant.
                var quotation = new QuotationModel();
                ApplicationContext.EventManager.Raise(new Event(EventType.Notification, "ModelUpdated",
                    new ModelEventArgs(plant), Constants.PlantEdition_MODULE_NAME));
            }
            finally
            {
                // Unsubscribing in finally keeps this handler from catching later tests' Updates,
                // even if Raise throws.
                ApplicationContext.EventManager.Unsubscribe(update);
            }

            // sent is read only after Raise returns; null here means no Update reached the handler
            // by then.
            return sent;
        }
    }
}
