namespace ALVATRO.Workbench.Shell.ViewModels
{
    using System;
    using System.Windows.Input;

    using ALVATRO.ToolPattern;
    using ALVATRO.ToolPattern.Presentation.Commands;
    using ALVATRO.ToolPattern.Presentation.Shell;
    using ALVATRO.ToolPattern.Presentation.ViewModels;

    /// <summary>
    /// Makes a gestured commands set global to the shell: once activated, a change of the set's commands has
    /// every command bound in the shell's window queried again.
    /// </summary>
    public class GlobalCommandDispatcherExtension : ExtensionBase
    {
        private readonly IGesturedCommandsSet commands;
        private readonly IShell shell;
        private bool active;

        public GlobalCommandDispatcherExtension(IGesturedCommandsSet commands, IShell shell)
        {
            Requires.NotNull(commands, nameof(commands));
            Requires.NotNull(shell, nameof(shell));

            this.commands = commands;
            this.shell = shell;
        }

        /// <summary>
        /// Gets the commands set.
        /// </summary>
        public IGesturedCommandsSet Commands
        {
            get { return this.commands; }
        }

        public override void Attach(ViewModel owner)
        {
        }

        public override void Detach(ViewModel owner)
        {
            if (this.active)
            {
                this.commands.CommandChanged -= this.OnCommandChanged;
                this.active = false;
            }
        }

        /// <summary>
        /// Starts dispatching the set's changes; a second call does nothing.
        /// </summary>
        public void Activate()
        {
            if (!this.active)
            {
                this.commands.CommandChanged += this.OnCommandChanged;
                this.active = true;
            }
        }

        private void OnCommandChanged(object sender, GesturedCommandChangedEventArgs e)
        {
            if (this.shell.Root != null)
            {
                CommandManager.InvalidateRequerySuggested();
            }
        }
    }
}
