/*
 * A toolbar menu button that can also carry a command and an optional command target. A subclass
 * either passes the command to a constructor or overrides Command. AutomationId is taken from that
 * command.
 */
using System.Windows;
using System.Windows.Input;
using ALVATRO.ToolPattern.Localization;

namespace ALVATRO.ToolPattern.Presentation.Shell.Extensibility
{
    public abstract class ToolBarSplitButton : ToolBarMenuButton
    {
        private readonly ICommand command;
        private CommandTarget commandTarget;


        /// <summary>
        /// Returns the command given to a constructor; a subclass built without one must override
        /// this, or reading it throws.
        /// </summary>
        public virtual ICommand Command
        {
            get
            {
                if (this.command != null)
                    return this.command;

                throw ExceptionBuilder.NotOverridden("Command");
            }
        }


        public virtual CommandTarget CommandTarget
        {
            get { return this.commandTarget; }
        }


        /// <summary>
        /// Only a RoutedCommand yields an id, its Name; any other command gives null. Reading
        /// Command first means this also throws when neither a command nor an override exists.
        /// </summary>
        public override string AutomationId
        {
            get
            {
                var routedCommand = this.Command as RoutedCommand;
                return (routedCommand == null) ? null : routedCommand.Name;
            }
        }


        protected ToolBarSplitButton(string shapeResource, int order)
            : base(shapeResource, order)
        {
        }


        protected ToolBarSplitButton(ILocalizedData toolTip, string shapeResource, int order)
            : base(toolTip, shapeResource, order)
        {
        }


        protected ToolBarSplitButton(ICommand command, ILocalizedData toolTip, string shapeResource, int order)
            : this(toolTip, shapeResource, order)
        {
            Requires.NotNull(command, "command");

            this.command = command;
        }


        /// <summary>
        /// The target is stored without a null check, unlike the command.
        /// </summary>
        protected ToolBarSplitButton(ICommand command, CommandTarget commandTarget, ILocalizedData toolTip, string shapeResource, int order)
            : this(command, toolTip, shapeResource, order)
        {
            this.commandTarget = commandTarget;
        }
    }
}
