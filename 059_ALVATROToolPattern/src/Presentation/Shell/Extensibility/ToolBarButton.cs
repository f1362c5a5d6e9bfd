/*
 * Toolbar button model holding a shape resource name, a localized tooltip, a command and an
 * optional command target. The constructors chain from fewest arguments upward, each checking only
 * what it adds. A public constructor therefore guarantees a non-null tooltip and command, while
 * the protected ones let subclasses supply them by overriding the getters.
 */
using System.Windows.Input;
using ALVATRO.ToolPattern.Localization;

namespace ALVATRO.ToolPattern.Presentation.Shell.Extensibility
{
    public class ToolBarButton : ToolBarItem
    {
        private readonly string shapeResource;
        /// <summary>
        /// Null only when a protected constructor was used; the ToolTip getter then throws unless a
        /// subclass overrides it.
        /// </summary>
        private readonly ILocalizedData toolTip;
        private readonly ICommand command;
        /// <summary>
        /// Left at its default unless the constructor that takes a command target is used.
        /// </summary>
        private CommandTarget commandTarget;

        public string ShapeResource
        {
            get
            {
                return shapeResource;
            }
        }

        public virtual ILocalizedData ToolTip
        {
            get
            {
                if (toolTip != null)
                    return toolTip;
                throw ExceptionBuilder.NotOverridden("ToolTip");
            }
        }

        public virtual ICommand Command
        {
            get
            {
                if (command != null)
                    return command;
                throw ExceptionBuilder.NotOverridden("Command");
            }
        }

        public virtual CommandTarget CommandTarget
        {
            get
            {
                return commandTarget;
            }
        }

        /// <summary>
        /// Uses the routed command's name as the UI automation id, and any other command type
        /// yields null. Reading it goes through Command, so it throws when no command was set and
        /// Command isn't overridden.
        /// </summary>
        public virtual string AutomationId
        {
            get
            {
                RoutedCommand routedCommand = Command as RoutedCommand;
                if (routedCommand == null)
                    return null;
                return routedCommand.Name;
            }
        }

        /// <summary>
        /// The shape resource must be non-empty; it is the one value every constructor requires.
        /// </summary>
        protected ToolBarButton(string shapeResource, int order) : base(order)
        {
            Requires.NotNullOrEmpty(shapeResource, "shapeResource");
            this.shapeResource = shapeResource;
        }

        protected ToolBarButton(ILocalizedData toolTip, string shapeResource, int order) : this(shapeResource, order)
        {
            Requires.NotNull(toolTip, "toolTip");
            this.toolTip = toolTip;
        }

        public ToolBarButton(ICommand command, ILocalizedData toolTip, string shapeResource, int order) : this(toolTip, shapeResource, order)
        {
            Requires.NotNull(command, "command");
            this.command = command;
        }

        public ToolBarButton(ICommand command, CommandTarget commandTarget, ILocalizedData toolTip, string shapeResource, int order) : this(command, toolTip, shapeResource, order)
        {
            this.commandTarget = commandTarget;
        }
    }
}
