using System.Windows.Input;

namespace ALVATRO.ToolPattern.Presentation
{
    // Defines a contract for command that can be called with the routed events mechanism.
    public interface IRoutedCommandModel : ICommandModel
    {
        // Returns the actual ICommand model
        ICommand RoutedCommand
        {
            // The binding extension pairs this command with OnExecuted and OnCanExecute in one
            // CommandBinding per repository key.
            get;
        }

        // Call to get the command state.
        void OnCanExecute(object sender, CanExecuteRoutedEventArgs e);

        // Call to execute the command.
        void OnExecuted(object sender, ExecutedRoutedEventArgs e);
    }
}
