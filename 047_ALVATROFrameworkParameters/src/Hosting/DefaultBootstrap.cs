/*
 * Registers the Parameters component's services in a Unity container: configuration, the strategy
 * locator, serialization, encryption, the parameter providers and the parameters and
 * personalization services. The host calls Configure through the IConfigure interface, which
 * checks the container and then hands off to the static registration method. The parameters
 * service is registered together with a publication of its ParameterValueChanged event. The
 * personalization service is registered with a subscription that calls its OnShellClosed handler.
 */
using System.IO;
using System.Reflection;
using Microsoft.Practices.Unity;
using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.Configuration;
using ALVATRO.ToolPattern.Events.Unity;
using ALVATRO.ToolPattern.Extensibility;
using ALVATRO.ToolPattern.Hosting;
using ALVATRO.ToolPattern.Parameters;
using ALVATRO.ToolPattern.Parameters.Configuration;
using ALVATRO.ToolPattern.Personalization;
using ALVATRO.ToolPattern.Unity;
using ALVATRO.Framework.Parameters.Configuration;
using ALVATRO.Framework.Parameters.DomainModel;
using ALVATRO.Framework.Parameters.Encryption;
using ALVATRO.Framework.Parameters.Repositories;
using ALVATRO.Framework.Parameters.Serialization;

namespace ALVATRO.Framework.Parameters.Hosting
{
    /// <summary>
    /// Default bootstrap of the Parameters services.
    /// </summary>
    class DefaultBootstrap : IBootstrap, IConfigure<IUnityContainer>
    {
        /// <summary>
        /// Name under which the host identifies this component.
        /// </summary>
        public string ComponentName
        {
            get { return "Parameters"; }
        }

        void IConfigure<IUnityContainer>.Configure(IUnityContainer container)
        {
            // Fails before any registration when no container is given.
            Requires.NotNull(container, "container");

            Configure(container);
        }

        private static void Configure(IUnityContainer container)
        {
            // Register Parameters Configuration
            container.RegisterSingleton<IParametersServiceConfiguration, ParametersServiceConfiguration>(
                new InjectionConstructor(
                    new ResolvedParameter<IConfigurationAccessor>(),
                    new ResolvedParameter<CommonServiceLocator.IServiceLocator>(),
                    new ExtensionPointInjectionValue(typeof(IExtensionPoint<IParametersConfiguration>), typeof(IParametersConfiguration), "http://vendor.example/workbench/parameters/configuration"))
                );

            // These are registered without a lifetime manager, so Unity builds a new instance on
            // each resolve; each new locator starts again on the configured default strategy.
            container.RegisterType<IScopePriorityStrategyLocator, ScopePriorityStrategyLocator>();
            container.RegisterType<ISerializationHelper, SerializationHelper>();
            container.RegisterType<IEncryptor, DefaultEncryptor>();

            // Register Parameters Providers
            container.RegisterType<FileParametersProvider>(new InjectionConstructor(new ResolvedParameter<IEnvironment>()));
            // The empty InjectionConstructor makes Unity use the parameterless constructor, so
            // this provider always works with its default file name.
            container.RegisterType<IsolatedStorageParametersProvider>(new InjectionConstructor());
            container.RegisterSingleton<MemoryParametersProvider>();
            // Without an entry assembly (a test host) the folder of this assembly is used, as the isolated
            // storage provider does.
            string pathParametersFolder = Path.GetDirectoryName((Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly()).Location);
            // The path is computed once, when registration runs, and becomes a fixed constructor
            // argument. If the file is absent, that provider starts with an empty parametersValues
            // root.
            container.RegisterType<ReadOnlyFileParametersProvider>(
                new InjectionConstructor(Path.Combine(pathParametersFolder, "Data", "ParametersStorage.xml")));

            // Register Parameters Service
            container.RegisterSingleton<IParametersService, ParametersService>(
                new EventPublicationInjectionMember(new PublicationInfo("ParameterValueChanged", "ParameterValueChanged"), container)
                );

            // Register Personalization Service
            container.RegisterSingleton<IPersonalizationService, PersonalizationService>(
                new EventSubscriptionInjectionMember(new SubscriptionInfo("http://vendor.example/workbench/shell/closed", "OnShellClosed"), container)
                );
        }
    }
}
