/*
 * Runs topology scripts through the rule engine's singleton Engine against a fresh PlantDataModel
 * and checks the plant it builds: racks, module packages and what stays in each module pool. One
 * test drives a PlantController directly with a callback-built control unit to see the CPU limit
 * check refuse it. Another runs an accessory rule with no accessory list to see it fail. The
 * environment field touches TestBuilderEnvironment.Instance as each test object is built, before
 * any engine call, since xUnit makes a new instance per test.
 */
using System.Linq;
using Ancestry.Daisy.Program;
using MELSALIO.Common.ProductCatalog.Product;
using MELSALIO.PSxBuilder.Interface.Plant;
using MELSALIO.PSxBuilder.ProductCatalog.Controller;
using MELSALIO.PSxBuilder.ProductCatalog.Plant;
using MELSALIO.PSxBuilder.ProductCatalog.Product.Module;
using MELSALIO.PSxBuilder.ProductCatalog.RuleEngine;
using Xunit;

namespace MELSALIO.PSxBuilder.ProductCatalog.Tests
{
    /// <summary>
    /// A control unit built by the rule engine's generation controllers from a topology script (the form the
    /// configuration builder writes for its second pass), on the products of the shipped catalog.
    /// </summary>
    public class GenerationTests
    {
        /// <summary>
        /// Evaluated per test instance, so the shared builder environment is set up before the
        /// first Engine.GetInstance call.
        /// </summary>
        private readonly MELSALIO.PSxBuilder.Utilities.BuilderEnvironment _environment = MELSALIO.PSxBuilder.Tests.TestBuilderEnvironment.Instance;

        /// <summary>
        /// The create block fills rack 0's pool with four module entries, the digital one at
        /// quantity 3. The using block then copies out of that pool by type. All power supplies, 1
        /// CPU and 2 of the 3 digital modules go out, leaving one digital module and the BMXAMI0410
        /// behind.
        /// </summary>
        private const string Script =
            "Create ControlUnit 'Line 1'\n" +
            "\tCreate LocalArea\n" +
            "\t\tCreate Drop 0\n" +
            "\t\t\tCreate Rack 0\n" +
            "\t\t\t\tWith Reference 'BMXXBP0800'\n" +
            "\t\t\tCreate ModulePool 'Area0.Drop0.Rack0'\n" +
            "\t\t\t\tCreate Module\n" +
            "\t\t\t\t\tWith Reference 'BMXCPS2000'\n" +
            "\t\t\t\tCreate Module\n" +
            "\t\t\t\t\tWith Reference 'BMXP342020'\n" +
            "\t\t\t\tCreate Module\n" +
            "\t\t\t\t\tWith Reference 'BMXDDI1602'\n" +
            "\t\t\t\t\tWith Quantity 3\n" +
            "\t\t\t\tCreate Module\n" +
            "\t\t\t\t\tWith Reference 'BMXAMI0410'\n" +
            "\tUsing LocalArea\n" +
            "\t\tUsing Drop 0\n" +
            "\t\t\tUsing Rack 0\n" +
            "\t\t\t\tCopy all Module\n" +
            "\t\t\t\t\tWith Type 'POWER_SUPPLY_MODULE'\n" +
            "\t\t\t\tCopy 1 Module\n" +
            "\t\t\t\t\tWith Type 'CPU_MODULE'\n" +
            "\t\t\t\tCopy 2 Module\n" +
            "\t\t\t\t\tWith Type 'DIGITAL_MODULE'\n";

        [Fact]
        public void ControlUnitIsGeneratedFromATopologyScript()
        {
            var plant = new PlantDataModel();
            var context = new ContextBundle();

            // The script creates the control unit inside the given plant; the engine also returns
            // it as the CURRENT_TOPOLOGY attachment.
            var result = Engine.GetInstance().Execute(Script, plant, context, false);

            Assert.True(result.Result);
            // The attachment must be the very object added to the plant, not a copy, and the plant
            // must hold exactly one control unit.
            ControlUnitDataModel controlUnit = Assert.IsType<ControlUnitDataModel>(result.Attachements["CURRENT_TOPOLOGY"]);
            Assert.Same(plant.ControlUnits.Single(), controlUnit);
            Assert.Equal("Line 1", controlUnit.Name);

            ILocalArea localArea = Assert.IsAssignableFrom<ILocalArea>(controlUnit.PartialAreaListDataModel.Single());
            IRackPackage rack = localArea.DropList.Single().RackList.Single();
            Assert.Equal("BMXXBP0800", rack.Reference);

            // Power supply, one CPU, then two of the three digital modules, each as its own package of one, in the
            // order the script copies them; the pool keeps what was not copied.
            Assert.Equal(new[] { "BMXCPS2000", "BMXP342020", "BMXDDI1602", "BMXDDI1602" }, rack.ModulePackageList.Select(module => module.Reference));
            Assert.All(rack.ModulePackageList, module => Assert.Equal(1, module.Quantity));
            // The copied package keeps the catalog module behind it, so its type is still the one
            // the copy selected by.
            Assert.Equal("DIGITAL_MODULE", rack.ModulePackageList[2].Module.Type);
            // Pool after copying: digital 3 - 2 = 1 left, and the never-copied BMXAMI0410 still at
            // 1, so two packages.
            Assert.Equal(
                new[] { "BMXDDI1602:1", "BMXAMI0410:1" },
                rack.AssociatedModulePool.ModulePackageList.Select(module => module.Reference + ":" + module.Quantity));
        }

        [Fact]
        public void ModulesCopiedFromTheDropPoolLeaveThatPool()
        {
            // Rack 0's pool is created empty and the drop pool holds the two modules. The In
            // ModulePool clause makes the copy read from the drop pool rather than the rack's own.
            const string script =
                "Create ControlUnit 'Line 2'\n" +
                "\tCreate LocalArea\n" +
                "\t\tCreate Drop 0\n" +
                "\t\t\tCreate Rack 0\n" +
                "\t\t\t\tWith Reference 'BMXXBP0800'\n" +
                "\t\t\tCreate ModulePool 'Area0.Drop0.Rack0'\n" +
                "\t\t\tCreate ModulePool 'Area0.Drop0'\n" +
                "\t\t\t\tCreate Module\n" +
                "\t\t\t\t\tWith Reference 'BMXDDI1602'\n" +
                "\t\t\t\t\tWith Quantity 2\n" +
                "\tUsing LocalArea\n" +
                "\t\tUsing Drop 0\n" +
                "\t\t\tUsing Rack 0\n" +
                "\t\t\t\tCopy all Module\n" +
                "\t\t\t\t\tIn ModulePool 'Area0.Drop0'\n";

            var result = Engine.GetInstance().Execute(script, new PlantDataModel(), new ContextBundle(), false);

            Assert.True(result.Result);
            ControlUnitDataModel controlUnit = Assert.IsType<ControlUnitDataModel>(result.Attachements["CURRENT_TOPOLOGY"]);
            IDrop drop = ((ILocalArea)controlUnit.PartialAreaListDataModel.Single()).DropList.Single();
            // A quantity of 2 in the pool becomes two rack packages of one each.
            Assert.Equal(new[] { "BMXDDI1602", "BMXDDI1602" }, drop.RackList.Single().ModulePackageList.Select(module => module.Reference));
            // Copying takes the modules out of the source pool entirely; nothing stays behind at
            // quantity 0.
            Assert.Empty(drop.AssociatedModulePool.ModulePackageList);
        }

        [Fact]
        public void ControlUnitOverItsCpuExpertChannelLimitFailsThoughWithinItsIoLimit()
        {
            // The shipped BMXP342020 gives no expert channel limit, so one 8-channel expert module is over it.
            var expertModule = new MXXModule { ChannelNumber = 8 };
            // The expert mark is a property named IsExpert with the text value "True" on the
            // module's property list.
            expertModule.PropertyList.Add(new PropertyUsage(new Property { Name = "IsExpert" }) { Value = "True" });
            var context = new ContextBundle();
            // The controller reads the CPU reference from the context to pick the limits the
            // control unit is checked against.
            context["CONTEXT_CPU_REFERENCE"] = "BMXP342020";
            var controller = new PlantController { Scope = new PlantDataModel(), Context = context, Attachments = new ContextBundle() };

            // The callback builds the control unit's content and returns true, so the false
            // asserted below comes from the controller's own check, not the callback.
            bool result = controller.Create("Line 3", controlUnit =>
            {
                var localArea = new LocalAreaDataModel();
                // Relies on a new LocalAreaDataModel already holding drop 0 with rack 0. The
                // module goes into that rack's pool, not into the rack's package list.
                localArea.DropList[0].RackList[0].AssociatedModulePool.ModulePackageList.Add(new ModulePackageDataModel(expertModule) { Quantity = 1 });
                controlUnit.PartialAreaListDataModel.Add(localArea);
                return true;
            });

            Assert.False(result);
        }

        [Fact]
        public void AccessoriesWithoutAnAccessoryListInTheContextFail()
        {
            // The accessory rule runs on a bare segment with an empty context, so there is no
            // accessory list to draw from and the execution reports failure.
            var result = Engine.GetInstance().Execute("Generate Accessory\n\tWith Reference 'BMXXBE2005'", new SegmentDataModel(), new ContextBundle(), false);

            Assert.False(result.Result);
        }
    }
}
