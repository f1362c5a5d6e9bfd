/*
 * Registers the docking services in a Unity container: layout manager factory requests resolve to
 * LayoutManagerFactory. NotifyContextualSwitchRegionBehavior gets an event publication injection
 * member, so a ContextualDisplayMode publication is wired whenever the container builds that
 * behavior.
 */
using Microsoft.Practices.Unity;
using ALVATRO.Framework.Presentation.Docking.Layout;
using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.Configuration;
using ALVATRO.ToolPattern.Events.Unity;
using ALVATRO.ToolPattern.Hosting;
using ALVATRO.ToolPattern.Presentation.Docking;

namespace ALVATRO.Framework.Presentation.Docking.Hosting
{
    internal class DefaultBootstrap : IBootstrap, IConfigure<IUnityContainer>
    {
        public string ComponentName
        {
            get { return "Docking"; }
        }

        /// <summary>
        /// Rejects a null container here, so the static overload can assume a valid one.
        /// </summary>
        void IConfigure<IUnityContainer>.Configure(IUnityContainer container)
        {
            Requires.NotNull(container, "container");
            Configure(container);
        }

        private static void Configure(IUnityContainer container)
        {
            container.RegisterType<ILayoutManagerFactory, LayoutManagerFactory>();

            container.RegisterType<NotifyContextualSwitchRegionBehavior>(
                new EventPublicationInjectionMember(
                    new PublicationInfo("http://vendor.example/workbench/shell/contextualdisplaymodechange", "ContextualDisplayMode"),
                    container));
        }
    }
}
