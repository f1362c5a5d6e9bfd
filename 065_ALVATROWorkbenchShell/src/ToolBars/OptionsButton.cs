/*
 * Toolbar button that uses a private command object instead of a shared ShellCommands entry. The
 * constructor registers that command in the Unity container and resolves it. The command is
 * enabled only while the settings-category extension point has at least one value. Executing it
 * resolves the view model registered as "optionsViewModel" and shows it through the dialog
 * manager.
 */
using Microsoft.Practices.Unity;
using System;
using System.Windows.Input;

using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.Localization;
using ALVATRO.ToolPattern.Localization.Annotations;
using ALVATRO.ToolPattern.Presentation.Dialogs;
using ALVATRO.ToolPattern.Presentation.Shell.Extensibility;
using ALVATRO.ToolPattern.Unity;
using ALVATRO.ToolPattern.Extensibility;
using ALVATRO.ToolPattern.Presentation.ViewModels;
using System.Linq;
using ALVATRO.Modules.Settings.Extensibility;

namespace ALVATRO.Workbench.Shell.ToolBars
{
    public class OptionsButton : DefaultButton
    {
        private class OptionsCommand : ICommand
        {
            private IDialogManager dialogManager;
            private IDialogViewModel dialogVM;
            private IUnityContainer container;
            private IExtensibilityManager extensibilityManager;
            public OptionsCommand(IDialogManager dialogManager, IUnityContainer container, IExtensibilityManager extensibilityManager)
            {
                this.dialogManager = dialogManager;
                this.container = container;
                this.extensibilityManager = extensibilityManager;
            }

            /// <summary>
            /// Any exception while looking up the extension point or reading its values yields
            /// false, so a failing lookup disables the button instead of throwing. Example: zero
            /// categories give false, two give true.
            /// </summary>
            public bool CanExecute(object parameter)
            {
                try
                {
                    var items = extensibilityManager.GetExtensionPoint<ISettingsCategory>("http://zallanex-electric.com/2017/modules/settings/category");
                    if (items.Values.ToList().Count != 0)
                    {
                        return true;
                    }
                    return false;
                }
                catch
                {
                    return false;
                }
            }

            public event EventHandler CanExecuteChanged;

            public void Execute(object parameter)
            {

                // The view model is resolved fresh on each execution, and the field is cleared
                // once Show returns.
                dialogVM = container.Resolve<ViewModel>("optionsViewModel") as IDialogViewModel;

                dialogManager.Show(dialogVM, false, true);
                dialogVM = null;
            }
        }

        private const string JaldaVexResourceKey = "http://zallanex-electric.com/workbench/localization/toolbarExt";
        private readonly OptionsCommand optionsCommand;

        public override ICommand Command
        {
            get { return optionsCommand; }
        }

        /// <summary>
        /// Registers OptionsCommand through RegisterSingleton with a constructor whose three
        /// parameters are resolved from the container, then resolves the instance this button
        /// returns from Command.
        /// </summary>
        public OptionsButton([NotNull] ILocalizationProvider provider, IUnityContainer container)
            : base(provider, JaldaVexResourceKey, "Options", "Settings", 135)
        {
            container.RegisterSingleton<OptionsCommand>(new InjectionConstructor(
                new ResolvedParameter(typeof(IDialogManager)),
                new ResolvedParameter(typeof(IUnityContainer)),
                new ResolvedParameter(typeof(IExtensibilityManager))
                ));
            this.optionsCommand = container.Resolve<OptionsCommand>();

        }
    }
}
