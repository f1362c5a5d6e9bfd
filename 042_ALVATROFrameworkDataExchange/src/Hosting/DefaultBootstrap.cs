/*
 * Registers the data exchange services with a Unity container when the host configures this
 * component. Two container strategies are registered under distinct names, so both implementations
 * of the same interface live side by side. The data container is registered as a single shared
 * instance. Its Registered and Requested events are wired to the topic identifiers in Constants
 * through event publication injection members.
 */
using Microsoft.Practices.Unity;
using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.Configuration;
using ALVATRO.ToolPattern.DataExchange;
using ALVATRO.ToolPattern.DataExchange.Strategies;
using ALVATRO.ToolPattern.Events.Unity;
using ALVATRO.ToolPattern.Hosting;
using ALVATRO.ToolPattern.Unity;

namespace ALVATRO.Framework.DataExchange.Hosting
{
    internal class DefaultBootstrap : IBootstrap, IConfigure<IUnityContainer>
    {
        public string ComponentName
        {
            get { return "DataExchange"; }
        }

        void IConfigure<IUnityContainer>.Configure(IUnityContainer container)
        {
            Requires.NotNull(container, "container");
            Configure(container);
        }

        private static void Configure(IUnityContainer container)
        {
            // The names keep the two strategy registrations separate, so the second does not
            // replace the first.
            container.RegisterType<IContainerStrategy, LifetimeManagementStrategy>("LifetimeManagementStrategy", new InjectionMember[] { });
            container.RegisterType<IContainerStrategy, WorkbenchSynchronizationStrategy>("WorkbenchSynchronizationStrategy", new InjectionMember[] { });
            container.RegisterSingleton<IDataContainer, DataContainer>(new EventPublicationInjectionMember(new PublicationInfo(Constants.DataExchange.Events.Registered, "Registered"), container), new EventPublicationInjectionMember(new PublicationInfo(Constants.DataExchange.Events.Requested, "Requested"), container));
        }
    }
}
