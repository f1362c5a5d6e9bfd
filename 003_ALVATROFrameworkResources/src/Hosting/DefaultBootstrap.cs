/*
 * Registers the resources component with a Unity container. The explicit IConfigure implementation
 * rejects a null container, then hands it to a static helper. That helper registers the resource
 * service, resource configuration and resource provider as singletons.
 */
using Microsoft.Practices.Unity;
using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.Configuration;
using ALVATRO.ToolPattern.Extensibility;
using ALVATRO.ToolPattern.Hosting;
using ALVATRO.ToolPattern.Resources;
using ALVATRO.ToolPattern.Unity;

namespace ALVATRO.Framework.Resources.Hosting
{
    internal class DefaultBootstrap : IBootstrap, IConfigure<IUnityContainer>
    {
        public string ComponentName
        {
            get { return "Resources"; }
        }

        #region IConfigure<IUnityContainer> Members

        void IConfigure<IUnityContainer>.Configure(IUnityContainer container)
        {
            Requires.NotNull(container, "container");

            Configure(container);
        }

        private static void Configure(IUnityContainer container)
        {
            // The constructor receives an extension-point value keyed by the localization constant
            // rather than one resolved provider, so the service gets the provider extension point
            // instead of the single ResourceProvider registered below.
            container.RegisterSingleton<IResourceService, ResourceService>(new InjectionConstructor(new ExtensionPointInjectionValue(typeof(IExtensionPoint<IResourceProvider>), typeof(IResourceProvider), ALVATRO.Framework.Resources.Constants.Localization.Extensibility.ResourceProvider)));
            container.RegisterSingleton<IResourceConfiguration, ToolPattern.Resources.Configuration.ResourceConfiguration>();
            container.RegisterSingleton<IResourceProvider, ResourceProvider>();
        }

        #endregion
    }
}
