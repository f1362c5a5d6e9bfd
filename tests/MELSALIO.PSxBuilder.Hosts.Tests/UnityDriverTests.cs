/*
 * Checks that the Unity Pro driver, asked to use Unity Pro, reports it as absent when its probe
 * finds no package. State, installation, package and version all say it is not installed, starting
 * it fails, every CPU of the PAC catalog counts as compatible, and a configuration change is
 * refused. All three tests take the same driver through GetInstance, so they run one after another
 * in the "Environment" collection.
 */
using System.Linq;
using MELSALIO.Common.Interface.Application;
using MELSALIO.Common.ProductCatalog.Catalog;
using MELSALIO.PSxBuilder.Interface.Product.Module;
using MELSALIO.PSxBuilder.Interface.Unity;
using MELSALIO.PSxBuilder.ProductCatalog.Catalog;
using MELSALIO.PSxBuilder.Tests;
using Xunit;

namespace MELSALIO.PSxBuilder.Hosts.Tests
{
    /// <summary>
    /// The Unity Pro driver on a machine without Unity Pro: its registry probe finds no package.
    /// </summary>
    [Collection("Environment")]
    public class UnityDriverTests
    {
        private readonly UnityDriver.UnityDriver _driver;

        public UnityDriverTests()
        {
            // Reading Instance makes the shared test environment exist before the driver is asked
            // for.
            var environment = TestBuilderEnvironment.Instance;
            // Asked to use Unity Pro, as the configuration builder does when the option is set.
            _driver = UnityDriver.UnityDriver.GetInstance(true);
        }

        [Fact]
        public void DriverReportsUnityProNotInstalled()
        {
            Assert.Equal(UNITY_STATE.UNITY_NOT_INSTALLED, _driver.CurrentState);
            Assert.Equal(UNITY_INSTALLATION_STATE.UNITY_NOT_INSTALLED, _driver.UnityInstallationState);
            Assert.Equal(UNITY_PACKAGE_INSTALLED.NO_UNITY, _driver.UnityPackage);
            Assert.Null(_driver.UnityVersionPackage);
            Assert.False(_driver.IsProjectOpened);
            Assert.False(_driver.GetUnityProduct("BMEP582040").IsSupported);

            // Starting fails, and the failed start leaves the driver in its not-installed state.
            IOperationResult start = _driver.InitComponent();
            Assert.False(start.IsOperationSuccessful);
            Assert.Equal(UNITY_STATE.UNITY_NOT_INSTALLED, _driver.CurrentState);
        }

        [Fact]
        public void WithoutUnityProEveryCatalogCpuIsCompatible()
        {
            // The catalog's CPUs are its MXX modules whose Type is "CPU_MODULE"; both sides are
            // sorted by reference so order does not matter.
            var catalogCpus = CatalogManager.Instance.GetCatalog<PACCatalog>().ObjectList.OfType<IMXXModule>().Where(module => module.Type == "CPU_MODULE");

            Assert.Equal(catalogCpus.Select(cpu => cpu.Reference).OrderBy(reference => reference),
                         _driver.CompatibleCpuList.Select(cpu => cpu.Reference).OrderBy(reference => reference));
            // Equal lists would also pass if both were empty; the count pins them to the catalog's
            // four CPUs.
            Assert.Equal(4, _driver.CompatibleCpuList.Count());
        }

        [Fact]
        public void ConfigurationChangeWithoutUnityProIsRefused()
        {
            // Any module addition is refused while Unity Pro is absent, and the refusal does not
            // change the state.
            IOperationResult result = _driver.AddModule("BMXDDI1602", 0, 0, 0, 2);

            Assert.False(result.IsOperationSuccessful);
            Assert.Equal(UNITY_STATE.UNITY_NOT_INSTALLED, _driver.CurrentState);
        }
    }
}
