using System;
using System.Reflection;
using System.ServiceModel;
using System.Threading;
using ALVATRO.ToolPattern.Events;
using ALVATRO.ToolPattern.Licensing;
using ALVATRO.ToolPattern.Unity;
using ALVATRO.Workbench.Hosting.Security;
using CommonServiceLocator;
using Xunit;

namespace ALVATRO.Workbench.Tests
{
    /// <summary>
    /// The licence check under the program's configuration: a commercial product, and the licence library refuses.
    /// On Mono the startup checkout (LicenseManager.Execute) cannot run: its error messages go through a method whose
    /// signature names WPF's Application; and without a licence it ends the process after its dialog.
    /// </summary>
    [Collection("The program (service locator)")]
    public class LicenseTests
    {
        [Fact]
        public void TheProgramIsCommercialAndItsFeatureIsRefusedWithoutALicence()
        {
            var container = TestContainer.Create();
            container.RegisterSingleton<IEventBroker, EventBroker>();
            ServiceLocator.SetLocatorProvider(() => container);

            Assert.Equal(LicenseType.Commercial, LicenseSetting.LicenseType);

            ICheckout checkout = null;
            LicenseConfigurationElementValues(out string feature, out string version);
            Assert.Throws<InvalidOperationException>(() => License.Checkout(feature, version, out checkout));
            Assert.Null(checkout);
        }

        [Fact]
        public void TheConnectivityCheckOfTheRegistrationContactsNoAddressWithoutALicenceServer()
        {
            Type connectivity = typeof(SecurityManager).Assembly.GetType("ALVATRO.Workbench.Hosting.Licensing.Controllers.Connectivity", true);
            MethodInfo check = connectivity.GetMethod("Check", BindingFlags.Static | BindingFlags.NonPublic);

            var result = (Tuple<bool, Exception>)check.Invoke(null, new object[] { CancellationToken.None });

            // Not reachable, and no call failed: no address was given to call.
            Assert.False(result.Item1);
            Assert.Null(result.Item2);
        }

        [Fact]
        public void TheSecurityServiceIsLookedForOnThisMachine()
        {
            MethodInfo create = typeof(SecurityManager).GetMethod("CreateEndpointAddress", BindingFlags.Static | BindingFlags.NonPublic);

            var address = (EndpointAddress)create.Invoke(null, null);

            Assert.Equal("127.0.0.1", address.Uri.Host);
            Assert.Equal(8444, address.Uri.Port);
        }

        private static void LicenseConfigurationElementValues(out string feature, out string version)
        {
            feature = LicenseSetting.Configuration.License.FeatureName;
            version = LicenseSetting.Configuration.License.FeatureVersion;
        }
    }
}
