using System.Windows;
using System.Windows.Input;

namespace ALVATRO.ToolPattern.Presentation.Commands
{
    // Represents the trigger functions for commands.
    public interface ICommandTrigger
    {
        // Gets or sets the targeted command.
        ICommand Command { get; set; }

        // Gets or sets an arbitrary parameter.
        object Parameter { get; set; }

        // Initializes the trigger with the source element.
        void Initialize(FrameworkElement source);
    }
}
