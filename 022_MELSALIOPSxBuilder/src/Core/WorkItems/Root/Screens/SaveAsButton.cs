/*
 * Toolbar button bound to a static routed command that F12 triggers. A static wrapper command
 * routes execute and can-execute events to handlers on the latest button instance. Those handlers
 * forward to a command injected through SetCommand or, before one is set, enable the button and
 * show a message box. All state lives in statics, shared by every instance.
 */
using System;
using System.Windows;
using System.Windows.Input;
using MELSALIO.PSxBuilder.Utilities;
using MELSALIO.PSxBuilder.Utilities.Services;
using ALVATRO.ToolPattern.Localization;
using ALVATRO.ToolPattern.Presentation.Commands;
using ALVATRO.Workbench.Shell.ToolBars;

using EventArgs = System.EventArgs;


namespace MELSALIO.PSxBuilder.Core.WorkItems.Root.Screens
{
    internal class SaveAsButton : DefaultButton
    {
        /// <summary>
        /// Created once in the static constructor and returned by every instance's Command
        /// property.
        /// </summary>
        private static RoutedCommand SaveAsRoutedCommand;
        /// <summary>
        /// Wraps the routed command; instances subscribe their handlers to its events.
        /// </summary>
        public static AlvatroRoutedCommand SaveAsALVATROCommand;

        public override ICommand Command
        {
            get { return SaveAsRoutedCommand; }
        }

        static SaveAsButton()
        {
            InputGestureCollection inputs = new InputGestureCollection();
            // F12 with no modifier triggers the command; the string is the gesture's display text.
            inputs.Add(new KeyGesture(Key.F12, ModifierKeys.None, "F12"));
            SaveAsRoutedCommand = new RoutedCommand("MySaveAs", typeof(SaveAsButton), inputs);

            SaveAsALVATROCommand = new AlvatroRoutedCommand(SaveAsRoutedCommand);
        }


        /// <summary>
        /// Initialize the instance of <see cref="SaveAsButton"/>.
        /// </summary>
        public SaveAsButton(ILocalizationProvider provider)
            : base(provider, ResourceKeys.PSXBuildeResKey, "SaveAsToolTip", "PSXBuilder_WiredCmdSaveAs", 31)
        {

            // Only the latest instance keeps handlers on the shared static command, so each
            // execution runs the handler once.
            if (_subscribedButton != null)
            {
                SaveAsALVATROCommand.ExecutedEvent -= _subscribedButton.SaveAsCommand_ExecutedEvent;
                SaveAsALVATROCommand.CanExecuteEvent -= _subscribedButton.SaveAsCommand_CanExecuteEvent;
            }
            _subscribedButton = this;
            SaveAsALVATROCommand.ExecutedEvent += SaveAsCommand_ExecutedEvent;
            SaveAsALVATROCommand.CanExecuteEvent += SaveAsCommand_CanExecuteEvent;
        }

        /// <summary>
        /// The instance whose handlers are subscribed; the handlers read only static fields.
        /// </summary>
        private static SaveAsButton _subscribedButton;

        /// <summary>
        /// A null command is ignored, so once a command is set it can be replaced but never cleared
        /// back to the fallback.
        /// </summary>
        public static void SetCommand(AlvatroRoutedCommand newCommand)
        {
            if (newCommand == null)
                return;

            _newCommand = newCommand;
        }

        private void SaveAsCommand_CanExecuteEvent(object sender, CanExecuteRoutedEventArgs e)
        {
            // Without an injected command the button stays enabled.
            if (_newCommand != null)
            {
                _newCommand.OnCanExecute(sender, e);
            }
            else
            {
                e.CanExecute = true;
            }
        }

        /// <summary>
        /// Either path raises CanExecuteChanged afterwards so the enabled state is queried again.
        /// </summary>
        private void SaveAsCommand_ExecutedEvent(object sender, ExecutedRoutedEventArgs e)
        {
            if (_newCommand != null)
            {
                _newCommand.OnExecuted(sender, e);
                SaveAsALVATROCommand.RaiseCanExecuteChanged();
            }

            else
            {
                // Fallback used until SetCommand supplies a command.
                MessageBox.Show("Command executed", "SaveAsItem routed command");
                SaveAsALVATROCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Shared by all instances; set only through SetCommand.
        /// </summary>
        private static AlvatroRoutedCommand _newCommand;
    }
}
