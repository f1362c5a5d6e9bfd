using System;
using ALVATRO.ToolPattern.Events;
using ALVATRO.ToolPattern.Licensing;
using ALVATRO.ToolPattern.Unity;
using CommonServiceLocator;
using Microsoft.Practices.Unity;
using Xunit;

namespace ALVATRO.ToolPattern.Common.Tests
{
    /// <summary>
    /// The licence check of the program's configuration (App.config: a commercial licence). On Mono the startup
    /// checkout cannot run to its end: its error messages go through a method whose signature names WPF's
    /// Application, which Mono cannot load.
    /// </summary>
    public class LicenseTests
    {
        [Fact]
        public void FeatureCheckoutIsRefusedWithoutAStartupLicence()
        {
            var container = TestContainer.Create();
            container.RegisterSingleton<IEventBroker, EventBroker>();
            ServiceLocator.SetLocatorProvider(() => container);

            ICheckout checkout = null;
            Assert.Equal(LicenseType.Commercial, License.LicenseType);
            Assert.Throws<InvalidOperationException>(() => License.Checkout("PSxBuilder", "2.0", out checkout));
            Assert.Null(checkout);
        }
    }
}
