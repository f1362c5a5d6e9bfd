namespace ALVATRO.Workbench.Themes.Zallanex.Commands
{
    using System;
    using System.Windows.Input;
    using System.Windows.Controls;
    using ALVATRO.ToolPattern;

    /// <summary>Represents a sub menu command.</summary>
    /// <remarks>
    /// When an user click on a sub menu (especially in a navigation toolbar) the sub menu must be opened 
    /// except if the action was already possible, because the default command is enabled.
    /// </remarks>
    public class SubmenuCommand : ICommand
    {
        /// <summary>Identifies the SubmenuCommand instance.</summary>
        public static readonly SubmenuCommand Instance = new SubmenuCommand();

        /// <summary>Occurs when the command can execute changed.</summary>
        public event EventHandler CanExecuteChanged;

        /// <summary>Initializes a new instance of the SubmenuCommand class.</summary>
        private SubmenuCommand()
        {
        }

        /// <summary>Executes the command.</summary>
        /// <param name="parameter">The parameter.</param>
        public void Execute(object parameter)
        {
            // The menu item must be passed as the command parameter; any other parameter does
            // nothing.
            MenuItem item = parameter as MenuItem;
            if (item != null)
            {
                item.IsSubmenuOpen = true;
            }
        }

        /// <summary>Determines whether the command can execute.</summary>
        /// <param name="parameter">The parameter.</param>
        /// <returns>True if the command can execute; otherwise false.</returns>
        public bool CanExecute(object parameter)
        {
            // This always returns true, so the submenu can open whatever state the menu item's own
            // command is in.
            return true;
        }

        /// <summary>Called when the command can execute changed.</summary>
        private void OnCanExecuteChanged()
        {
            // This is the only place the event is raised.
            Event.Raise(this.CanExecuteChanged, this);
        }
    }
}
