/*
 * Checks the hardware catalogs that the driver loads from XML, reached through their singleton
 * instances once the test environment exists. The tests cover CPU and module lists, the choice of
 * catalog from a CPU reference, device details and alternatives, and power-supply selection. The
 * list methods fill a list passed to them and report success as a bool. GetSupply replaces the
 * supply passed by ref and reports its outcome through an out error code.
 */
using System.Collections.Generic;
using System.Linq;
using MELSALIO.Common.Interface.Application;
using MELSALIO.PSxBuilder.Tests;
using MELSALIO.PSxBuilder.UnityDriver;
using Xunit;

namespace MELSALIO.PSxBuilder.Hosts.Tests
{
    /// <summary>
    /// The private hardware catalogs that ship with the driver (Resources\Sizer_PrivateHWCat_M340.xml and _M580.xml).
    /// </summary>
    [Collection("Environment")]
    public class HardwareCatalogTests
    {
        public HardwareCatalogTests()
        {
            // Read only for the side effect of its first access; the local variable is not used.
            var environment = TestBuilderEnvironment.Instance;
        }

        [Fact]
        public void CpuListOfTheM580CatalogHoldsItsCpus()
        {
            List<Device> cpus = new List<Device>();

            // The list is filled through the ref parameter, and the call returns true.
            Assert.True(M580XmlHardwareCatalog.GetInstance().Root.InitializeCPUList(ref cpus));

            // Spaces are removed from the part numbers and the result is sorted, so neither
            // spacing nor list order affects the comparison.
            Assert.Equal(new[] { "BMEH582040", "BMEP582040" }, cpus.Select(cpu => cpu.PartNumber.Replace(" ", "")).OrderBy(reference => reference));
            Assert.All(cpus, cpu => Assert.Equal("M580", cpu.Family));
            // This relies on list order: the first CPU listed allows 7 rack extensions.
            Assert.Equal(7, cpus[0].NbMaxRackExtension);
        }

        [Fact]
        public void CpuReferenceSelectsTheCatalogOfItsFamily()
        {
            HWPrivateCatalog catalogs = HWPrivateCatalog.GetInstance();

            // The reference is written with spaces, and the M340 catalog's root comes back.
            HardwareCatalogModel m340 = catalogs.SetSuitableCatalogFromCPUReference("BMX P34 2020");

            Assert.Same(M340XmlHardwareCatalog.GetInstance().Root, m340);
            Assert.Equal(9, m340.GetRack_SlotNumber("BMX XBP 0800"));
            Assert.Equal(3, m340.GetCPUMaxLocalExtended("BMX P34 2020"));
            // An M580 reference returns the M580 private catalog instead.
            Assert.Same(catalogs.M580HWPrivateCat, catalogs.SetSuitableCatalogFromCPUReference("BME P58 2040"));
        }

        [Fact]
        public void DiscreteInputListLeavesOutputs()
        {
            List<Device> inputs = new List<Device>();

            // The "Input" kind keeps only input modules.
            Assert.True(M340XmlHardwareCatalog.GetInstance().Root.Initialize_DiscreteModule_List_Without_ERT("Input", inputs));

            Assert.Equal(new[] { "BMX DAI 1604", "BMX DDI 1602", "BMX DDI 3202K" }, inputs.Select(device => device.PartNumber).OrderBy(reference => reference));
        }

        [Fact]
        public void DeviceInfoCarriesTheModuleVoltages()
        {
            CHWCatalogObject module = new CHWCatalogObject();

            // The device details are written into the object passed in, and the call returns true.
            Assert.True(M580XmlHardwareCatalog.GetInstance().Root.GetDeviceInfo("Discrete", "BMX DDI 1602", module));

            Assert.Equal(16, module.Channels);
            Assert.True(module.V_24);
            Assert.True(module.Vcc_24);
            Assert.False(module.Vac);
        }

        [Fact]
        public void UnknownPartNumberHasNoAlternative()
        {
            CHWCatalogObject device = new CHWCatalogObject();

            // -1 is the result when the part number is not in the catalog.
            Assert.Equal(-1, M580XmlHardwareCatalog.GetInstance().Root.GetAlternativePartNumber("BMX XXX 0000", true, ref device));
        }

        [Fact]
        public void TooWeakSupplyIsReplacedByAStrongerOneOfItsVoltage()
        {
            Device supply = new Device();
            ErrorEnum error;

            // 10 W needed on 3.3 V: the 24 VDC 17 W supply gives 8, the 24-48 VDC 32 W one gives 15.
            M340XmlHardwareCatalog.GetInstance().Root.GetSupply(-10, -10, 0, "BMX CPS 2010", ref supply, out error);

            // The supply is replaced by a stronger one of the same voltage, and a warning is
            // returned, not an error.
            Assert.Equal("BMX CPS 3020", supply.PartNumber);
            Assert.Equal(ErrorEnum.WARNING_ID_HIGHER_POWERSUPPLY_SELECTED, error);
        }

        [Fact]
        public void SupplyWithoutStrongerOneOfItsVoltageIsKeptWithThePowerError()
        {
            Device supply = new Device();
            ErrorEnum error;

            // The only AC supply gives 15 W on 3.3 V.
            M340XmlHardwareCatalog.GetInstance().Root.GetSupply(-20, 0, 0, "BMX CPS 2000", ref supply, out error);

            // The supply is kept as given, and the error tells that no supply is strong enough.
            Assert.Equal("BMX CPS 2000", supply.PartNumber);
            Assert.Equal(ErrorEnum.ERROR_ID_NO_POWER_SUPPLY_ENOUGH, error);
        }
    }
}
