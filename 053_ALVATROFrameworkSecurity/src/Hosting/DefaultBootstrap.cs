/*
 * Registers the security component's services in a Unity container, all as singletons, in four
 * groups: the token pipeline, endpoint behaviors, the security manager, and the administration
 * client. Some registrations resolve services at registration time, namely IConfigurationAccessor
 * and the common service locator. Those services must therefore already be in the container when
 * Configure runs. Other dependencies are resolved only when the registered types are first built,
 * so their order inside a group does not matter.
 */
namespace ALVATRO.Framework.Security.Hosting
{
    using System;
    using Administration;
    using Communication;
    using ToolPattern.Configuration;
    using Microsoft.Practices.Unity;

    using Providers;


    using System.ServiceModel.Description;

    using System.IdentityModel.Selectors;

    using ToolPattern.Hosting;
    using ToolPattern.Events;
    using ToolPattern.Events.Unity;
    using ToolPattern.ServiceModel;
    using ToolPattern.ServiceModel.Exceptions;

    using ToolPattern.Unity;


    using ToolPattern.Security;
    using ToolPattern.Security.Exceptions;

    internal class DefaultBootstrap : IBootstrap, IConfigure<IUnityContainer>
    {
        public String ComponentName => "Security";

        /// <summary>
        /// This is the app-setting key for the default token lifetime. Its value is parsed by
        /// TimeSpan.Parse, so for example "00:20:00" gives 20 minutes.
        /// </summary>
        private const string DefaultTokenTimeout = "Security.DefaultTokenTimeout";

        void IConfigure<IUnityContainer>.Configure(IUnityContainer container)
        {
            ToolPattern.Requires.NotNull(container, "container");

            DefaultBootstrap.ConfigureToken(container);
            DefaultBootstrap.ConfigureCommunication(container);
            DefaultBootstrap.ConfigureManager(container);
            DefaultBootstrap.ConfigureAdministration(container);
        }

        private static void ConfigureToken(IUnityContainer container)
        {
            container.RegisterSingleton<ISecurityTokenManager, Security.SecurityTokenManager>();
            // The setting is read and parsed once, here. A missing or malformed value throws
            // during Configure, and a later change has no effect on the singleton provider.
            container.RegisterSingleton<
                ISecurityTokenProvider,
                GenericTokenProvider>(
                new InjectionConstructor(
                    TimeSpan.Parse(container.Resolve<IConfigurationAccessor>().AppSetting(DefaultBootstrap.DefaultTokenTimeout))));
            // The authenticator's ISecurityContextStoreProvider argument is injected when it is
            // resolved, so registering the store afterwards still works.
            container.RegisterSingleton<SecurityTokenAuthenticator, GenericTokenAuthenticator>();
            container.RegisterSingleton<
                SecurityTokenSerializer,
                GenericTokenSerializer>();
            // The token store is in memory, so contexts live only as long as the process.
            container.RegisterSingleton<ISecurityContextStoreProvider, SecurityContextMemoryStoreProvider>();
        }

        private static void ConfigureCommunication(IUnityContainer container)
        {
            // Named registrations let several IEndpointBehavior singletons coexist, told apart by
            // name.
            container.RegisterSingleton<IEndpointBehavior, AuthClientEndpointBehavior>("AuthClient");
            container.RegisterSingleton<IEndpointBehavior, FaultTransportBehavior>(
                "FaultTransport",
                new InjectionConstructor(
                    (object)new[]
                    {
                            typeof(SecurityException),
                            typeof(ServiceException),
                            typeof(DataServiceException),
                            typeof(BusinessException)
                    }));
        }
        
        private static void ConfigureManager(IUnityContainer container)
        {
            // The service locator is resolved now and injected as a fixed instance. Each
            // publication member ties an event topic to the manager's LoggedIn, LoggingOut or
            // LoggedOut event.
            container.RegisterSingleton<Security.ISecurityManager, SecurityManager>(
                new InjectionConstructor(container.Resolve<CommonServiceLocator.IServiceLocator>()),
                new EventPublicationInjectionMember(
                    new PublicationInfo("http://vendor.example/workbench/security/loggedin", "LoggedIn"),
                    container),
                new EventPublicationInjectionMember(
                    new PublicationInfo("http://vendor.example/workbench/security/loggingout", "LoggingOut"),
                    container),
                new EventPublicationInjectionMember(
                    new PublicationInfo("http://vendor.example/workbench/security/loggedout", "LoggedOut"),
                    container));

            // ISecurityService consumers receive the local client that wraps each call in
            // ServiceRetry.
            container.RegisterSingleton<ISecurityService, SecurityServiceClient>();

            container.RegisterSingleton<ISecuritySessionManager, SecuritySessionManager>();
        }
        
        private static void ConfigureAdministration(IUnityContainer container)
        {
            container.RegisterSingleton<Administration.ISecurityAdministrationService, SecurityAdministrationServiceClient>();
        }
    }
}
