/*
 * Bootstraps the component named "Modularity". When the host configures its Unity container, it
 * registers the module catalog and module manager through RegisterSingleton, then initializes the
 * catalog at once.
 */
using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.Configuration;
using ALVATRO.ToolPattern.Hosting;
using ALVATRO.ToolPattern.Unity;
using Microsoft.Practices.Unity;

namespace ALVATRO.Framework.Modularity.Hosting
{
    internal class DefaultBootstrap : IBootstrap, IConfigure<IUnityContainer>
    {
        public string ComponentName
        {
            get { return "Modularity"; }
        }

        void IConfigure<IUnityContainer>.Configure(IUnityContainer container)
        {
            Requires.NotNull(container, "container");
            Configure(container);
        }

        private static void Configure(IUnityContainer container)
        {
            container
                .RegisterSingleton<IModuleCatalog, ModuleCatalog>()
                .RegisterSingleton<IModuleManager, ModuleManager>();

            // Resolving depends on the registrations above, so the catalog is built and
            // initialized while the container is still being configured.
            container.Resolve<IModuleCatalog>().Initialize();
        }
    }
}
