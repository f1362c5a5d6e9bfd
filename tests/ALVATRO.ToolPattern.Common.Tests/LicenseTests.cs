using ALVATRO.ToolPattern.Events;
using ALVATRO.ToolPattern.Licensing;
using ALVATRO.ToolPattern.Unity;
using CommonServiceLocator;
using Microsoft.Practices.Unity;
using Xunit;

namespace ALVATRO.ToolPattern.Common.Tests
{
    public class LicenseTests
    {
        [Fact]
        public void StartupCheckoutIsRefusedWithoutALicence()
        {
            var container = new DependencyContainer();
            container.RegisterSingleton<IEventBroker, EventBroker>();
            ServiceLocator.SetLocatorProvider(() => container);

            ICheckout checkout;
            CheckoutResult status;
            string caption, message;
            bool granted = License.CheckoutStartup(out checkout, () => { }, out status, out caption, out message);

            Assert.Equal(LicenseType.Commercial, License.LicenseType);
            Assert.False(granted);
            Assert.Null(checkout);
            Assert.NotEqual(CheckoutResult.Success, status);
        }
    }
}
