/*
 * Registers the clipboard component's services with a Unity container. It adds a named container
 * strategy, one shared publisher, and one shared repository built with a UI-dispatcher injection
 * context. Because the publisher's constructor takes the repository, resolving the publisher also
 * creates the single repository, and the publisher subscribes to it.
 */
using Microsoft.Practices.Unity;
using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.DataExchange;
using ALVATRO.ToolPattern.DataExchange.Strategies;
using ALVATRO.ToolPattern.Hosting;
using ALVATRO.ToolPattern.Unity;
using ALVATRO.ToolPattern.Configuration;
using ALVATRO.ToolPattern.Presentation;
using ALVATRO.ToolPattern.Clipboard;

namespace ALVATRO.Framework.Clipboard.Hosting
{
    class DefaultBootstrap : IBootstrap, IConfigure<IUnityContainer>
    {
        public string ComponentName
        {
            get { return "Clipboard"; }
        }

        void IConfigure<IUnityContainer>.Configure(IUnityContainer container)
        {
            // The explicit interface entry checks its argument and then hands off to the private
            // static overload.
            Requires.NotNull(container, "container");
            DefaultBootstrap.Configure(container);
        }

        private static void Configure(IUnityContainer container)
        {
            container.RegisterType<IContainerStrategy, ClipboardSynchronizationStrategy>("ClipboardSynchronizationStrategy");
            container.RegisterSingleton<IExternalDataPublisher, ClipboardDataPublisher>();
            container.RegisterSingleton<IClipboardRepository, NonIntrusiveClipboardRepository>(new InjectionUIDispatcherContext());
        }
    }
}
