/*
 * Registers this component's services, named Dialogs, in a Unity container: IDialogManager maps to
 * DialogManager and IMessageDialog to MessageDialog, both through RegisterSingleton. The explicit
 * interface method rejects a null container before delegating to the static registration.
 */
using Microsoft.Practices.Unity;
using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.Configuration;
using ALVATRO.ToolPattern.Hosting;
using ALVATRO.ToolPattern.Presentation.Dialogs;
using ALVATRO.ToolPattern.Unity;

namespace ALVATRO.Framework.Presentation.Dialogs.Hosting
{
    internal class DefaultBootstrap : IBootstrap, IConfigure<IUnityContainer>
    {
        public string ComponentName
        {
            get { return "Dialogs"; }
        }

        void IConfigure<IUnityContainer>.Configure(IUnityContainer container)
        {
            Requires.NotNull(container, "container");

            Configure(container);
        }

        private static void Configure(IUnityContainer container)
        {
            container.RegisterSingleton<IDialogManager, DialogManager>();
            container.RegisterSingleton<IMessageDialog, MessageDialog>();
        }
    }
}
