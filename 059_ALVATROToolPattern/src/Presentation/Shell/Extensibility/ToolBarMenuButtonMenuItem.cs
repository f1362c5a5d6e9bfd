/*
 * Menu entry model inside a toolbar menu button, holding header, tooltip, optional input-gesture
 * text, command, icon and command target, all set only in constructors. The constructors form two
 * layers. Protected ones set the display data without a command. Public ones add a required
 * command and optionally a command target, each delegating to the next smaller overload so every
 * check runs once. Header and ToolTip throw when unset and not overridden, while the other getters
 * return what was stored, possibly null.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using ALVATRO.ToolPattern.Localization;
using ALVATRO.ToolPattern.ComponentModel;

namespace ALVATRO.ToolPattern.Presentation.Shell.Extensibility
{
    public class ToolBarMenuButtonMenuItem : ToolBarMenuButtonItem
    {
        /// <summary>
        /// Null only after the parameterless constructor; every other constructor requires a
        /// header.
        /// </summary>
        private readonly ILocalizedData header;
        private readonly ILocalizedData toolTip;
        /// <summary>
        /// Not checked, so it may be null; it is display text only, and this class adds no key
        /// binding for it.
        /// </summary>
        private readonly string inputGestureText;
        private readonly ICommand command;
        /// <summary>
        /// Kept as object so it can hold an image or any other content; it must be non-null
        /// whenever an icon overload is used.
        /// </summary>
        private readonly object icon;
        private CommandTarget commandTarget;
        public virtual ILocalizedData Header
        {
            get
            {
                if (header != null)
                    return header;
                throw ExceptionBuilder.NotOverridden("Header");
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

        public virtual string InputGestureText
        {
            get
            {
                return inputGestureText;
            }
        }

        public virtual ICommand Command
        {
            get
            {
                // May be null for items built by a protected constructor, unlike the toolbar
                // button, whose Command getter throws in that case.
                return command;
            }
        }

        public virtual CommandTarget CommandTarget
        {
            get
            {
                return commandTarget;
            }
        }

        public virtual object Icon
        {
            get
            {
                return icon;
            }
        }

        /// <summary>
        /// The default empty sequence means the entry has no submenu; a subclass overrides this to
        /// give it one.
        /// </summary>
        public virtual IEnumerable<ToolBarMenuButtonItem> Items
        {
            get
            {
                return Enumerable.Empty<ToolBarMenuButtonItem>();
            }
        }

        /// <summary>
        /// Same rule as on toolbar buttons: the routed command's name, otherwise null, which
        /// includes the case of no command at all.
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
        /// Leaves every field unset; it serves subclasses that override Header and ToolTip.
        /// </summary>
        protected ToolBarMenuButtonMenuItem()
        {
        }

        protected ToolBarMenuButtonMenuItem(ILocalizedData header, ILocalizedData toolTip)
        {
            Requires.NotNull(header, "header");
            Requires.NotNull(toolTip, "toolTip");
            this.header = header;
            this.toolTip = toolTip;
        }

        /// <summary>
        /// Repeats the checks of the two-argument overload instead of chaining, so that it can also
        /// store the gesture text.
        /// </summary>
        protected ToolBarMenuButtonMenuItem(ILocalizedData header, ILocalizedData toolTip, string inputGestureText)
        {
            Requires.NotNull(header, "header");
            Requires.NotNull(toolTip, "toolTip");
            this.header = header;
            this.toolTip = toolTip;
            this.inputGestureText = inputGestureText;
        }

        /// <summary>
        /// Icon overloads chain to the matching text overload first, then require a non-null icon.
        /// </summary>
        protected ToolBarMenuButtonMenuItem(ILocalizedData header, ILocalizedData toolTip, object icon)
            : this(header, toolTip)
        {
            Requires.NotNull(icon, "icon");
            this.icon = icon;
        }

        protected ToolBarMenuButtonMenuItem(ILocalizedData header, ILocalizedData toolTip, string inputGestureText, object icon)
            : this(header, toolTip, inputGestureText)
        {
            Requires.NotNull(icon, "icon");
            this.icon = icon;
        }

        /// <summary>
        /// Runs the header and tooltip checks first, then checks the command. The command-target
        /// overloads below run all of these before storing the target.
        /// </summary>
        public ToolBarMenuButtonMenuItem(ICommand command, ILocalizedData header, ILocalizedData toolTip)
            : this(header, toolTip)
        {
            Requires.NotNull(command, "command");
            this.command = command;
        }

        public ToolBarMenuButtonMenuItem(ICommand command, ILocalizedData header, ILocalizedData toolTip, string inputGestureText)
            : this(header, toolTip, inputGestureText)
        {
            Requires.NotNull(command, "command");
            this.command = command;
        }

        public ToolBarMenuButtonMenuItem(ICommand command, ILocalizedData header, ILocalizedData toolTip, object icon)
            : this(header, toolTip, icon)
        {
            Requires.NotNull(command, "command");
            this.command = command;
        }

        public ToolBarMenuButtonMenuItem(ICommand command, ILocalizedData header, ILocalizedData toolTip, string inputGestureText, object icon)
            : this(header, toolTip, inputGestureText, icon)
        {
            Requires.NotNull(command, "command");
            this.command = command;
        }

        /// <summary>
        /// The command target isn't checked; it is stored as given.
        /// </summary>
        public ToolBarMenuButtonMenuItem(ICommand command, CommandTarget commandTarget, ILocalizedData header, ILocalizedData toolTip)
            : this(command, header, toolTip)
        {
            this.commandTarget = commandTarget;
        }

        public ToolBarMenuButtonMenuItem(ICommand command, CommandTarget commandTarget, ILocalizedData header, ILocalizedData toolTip, string inputGestureText)
            : this(command, header, toolTip, inputGestureText)
        {
            this.commandTarget = commandTarget;
        }

        public ToolBarMenuButtonMenuItem(ICommand command, CommandTarget commandTarget, ILocalizedData header, ILocalizedData toolTip, object icon)
            : this(command, header, toolTip, icon)
        {
            this.commandTarget = commandTarget;
        }

        public ToolBarMenuButtonMenuItem(ICommand command, CommandTarget commandTarget, ILocalizedData header, ILocalizedData toolTip, string inputGestureText, object icon)
            : this(command, header, toolTip, inputGestureText, icon)
        {
            this.commandTarget = commandTarget;
        }

    }
}
