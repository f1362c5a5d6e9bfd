using System;
using System.Windows.Input;

namespace MELSALIO.PSxBuilder.ControlUnitEdition.Core.WorkItems.Root.Screens.ConfigurationEditorControlBar
{
    /// <summary>
    /// A button of the create/import dialogs: its caption and the command it runs.
    /// </summary>
    public class CommandViewModelBase
    {
        /// <summary>
        /// A null command throws; the display name may be null.
        /// </summary>
        public CommandViewModelBase(string displayName, ICommand command)
        {
            if (command == null)
                throw new ArgumentNullException("Command should not be null");

            DisplayName = displayName;
            Command = command;
        }

        public ICommand Command { get; private set; }

        public string DisplayName { get; private set; }
    }
}
