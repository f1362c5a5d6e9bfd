using System.Windows.Input;

namespace ALVATRO.ToolPattern.Presentation.Commands
{
    // Represents a ready to use command bound with routed events.
    public sealed class AlvatroRoutedCommand : RoutedCommandModelBase
    {
        public AlvatroRoutedCommand(ICommand command)
            : base(command)
        {
        }

        /// <summary>
        /// Wraps a fresh RoutedCommand, so each instance routes its own distinct command.
        /// </summary>
        public AlvatroRoutedCommand()
            : this(new RoutedCommand())
        {
        }
    }
}
