using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.Configuration;
using ALVATRO.ToolPattern.Hosting;
using ALVATRO.ToolPattern.Unity;
using Microsoft.Practices.Unity;

namespace ALVATRO.Framework.Configuration.Hosting
{
    /// <summary>
    /// Registers the configuration service in the application container under the component name
    /// "Configuration".
    /// </summary>
    internal class DefaultBootstrap : IBootstrap, IConfigure<IUnityContainer>
    {
        public string ComponentName
        {
            get { return "Configuration"; }
        }

        void IConfigure<IUnityContainer>.Configure(IUnityContainer container)
        {
            Requires.NotNull(container, "container");
            Configure(container);
        }

        private static void Configure(IUnityContainer container)
        {
            // A singleton, so every consumer shares one cache of configurations and one set of change events.
            container.RegisterSingleton<IConfigurationService, ConfigurationService>();
        }
    }
}
