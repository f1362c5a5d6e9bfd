/*
 * Wires the reporting component into the Unity containers in two stages. When the host configures
 * its container, the reporting service is registered there along with a named module configurer.
 * When that configurer later runs for a module, it registers the reporting manager in that
 * module's own container.
 */
namespace ALVATRO.Framework.Reporting.Hosting
{
    using System;
    using global::ALVATRO.ToolPattern;
    using global::ALVATRO.ToolPattern.Configuration;
    using global::ALVATRO.ToolPattern.Hosting;
    using global::ALVATRO.ToolPattern.Modularity;
    using global::ALVATRO.ToolPattern.Reporting;
    using global::ALVATRO.ToolPattern.Unity;

    using global::Microsoft.Practices.Unity;

    class DefaultBootstrap : IBootstrap, IConfigure<IUnityContainer>
    {
        public String ComponentName
        {
            get { return "Reporting"; }
        }

        void IConfigure<IUnityContainer>.Configure(IUnityContainer container)
        {
            Requires.NotNull(container, "container");

            Configure(container);
        }

        private static void Configure(IUnityContainer container)
        {
            container.RegisterSingleton<IReportingService, global::ALVATRO.Framework.Reporting.ReportingService>();
            // The name "Reporting" keeps this registration apart from other IConfigure<ModuleBase>
            // registrations in the same container.
            container.RegisterSingleton<IConfigure<ModuleBase>, ReportingConfigure>("Reporting");
        }

        private class ReportingConfigure : IConfigure<ModuleBase>
        {
            public void Configure(ModuleBase module)
            {
                Requires.NotNull(module, "module");

                // Each module supplies its own container, so the manager registration is repeated
                // for every module this configurer runs for.
                Configure(module.GetService<IUnityContainer>());
            }

            private static void Configure(IUnityContainer container)
            {
                container.RegisterSingleton<IReportingManager, ReportingManager>();
            }
        }
    }
}
