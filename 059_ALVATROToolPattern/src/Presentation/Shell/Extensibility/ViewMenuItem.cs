/*
 * Menu item tied to a screen name that hands its behavior to a controller. Each instance creates
 * its own routed command, named after the screen, and a command binding. The binding routes
 * execution to the controller and answers can-execute from an enabled flag. It is exposed through
 * ICommandBindingProvider so a host can register it. The controller is told about the item at the
 * end of construction, once command and bindings exist.
 */
using System.Collections.Generic;
using System.Windows.Input;
using ALVATRO.ToolPattern.Localization;
using System.Windows.Media;

namespace ALVATRO.ToolPattern.Presentation.Shell.Extensibility
{
    public class ViewMenuItem : OrderedToolBarMenuButtonItem, ICommandBindingProvider
    {
        private readonly string screenName;
        private readonly IViewMenuItemController controller;
        /// <summary>
        /// A new instance per item, so two items never share a command even when their screen names
        /// match; execution depends on the binding in bindings, not on the name.
        /// </summary>
        private readonly RoutedCommand command;
        private readonly CommandBinding[] bindings;
        private bool enabled = true;
        public override sealed ICommand Command
        {
            get
            {
                return command;
            }
        }

        /// <summary>
        /// Always the current window; the getter is sealed so subclasses can't redirect the
        /// command.
        /// </summary>
        public override sealed CommandTarget CommandTarget
        {
            get
            {
                return CommandTarget.CurrentWindow;
            }
        }

        public bool IsEnabled
        {
            get { return enabled; }
            // Setting the flag alone doesn't refresh bound controls, because CanExecute is asked
            // again only when WPF requeries. The setter therefore schedules
            // CommandManager.InvalidateRequerySuggested through the UI dispatcher.
            set
            {
                enabled = value;
                UIDispatcher.Current.InvokeAsync(CommandManager.InvalidateRequerySuggested);
                OnPropertyChanged("IsEnabled");
            }
        }

        public string ScreenName
        {
            get { return screenName; }
        }

        IEnumerable<CommandBinding> ICommandBindingProvider.CommandBindings
        {
            get { return bindings; }
        }

        public ViewMenuItem(string screenName, IViewMenuItemController controller, ILocalizedData header, ILocalizedData toolTip, ImageSource icon, int order)
            : base(header, toolTip, icon, order)
        {
            Requires.NotNull(controller, "controller");
            this.screenName = screenName;
            this.controller = controller;
            // A null or empty screen name falls back to a fixed command name: "" gives
            // "ViewMenuItem", while "Reports" gives "Reports". Through the base class this name
            // also becomes the AutomationId.
            command = new RoutedCommand(string.IsNullOrEmpty(screenName) ? "ViewMenuItem" : screenName, typeof(ViewMenuItem));
            bindings = new[]
            {
                new CommandBinding(command, OnExecuted, OnCanExecute)
            };
            // Called last so the controller receives a fully built item, including its command and
            // bindings.
            controller.OnCreated(this);
        }

        public ViewMenuItem(string screenName, IViewMenuItemController controller, ILocalizedData header, ILocalizedData toolTip, int order)
            : base(header, toolTip, order)
        {
            Requires.NotNull(controller, "controller");
            this.screenName = screenName;
            this.controller = controller;
            command = new RoutedCommand(string.IsNullOrEmpty(screenName) ? "ViewMenuItem" : screenName, typeof(ViewMenuItem));
            bindings = new[]
            {
                new CommandBinding(command, OnExecuted, OnCanExecute)
            };
            controller.OnCreated(this);
        }

        public ViewMenuItem(string screenName, IViewMenuItemController controller, ILocalizedData header, ILocalizedData toolTip, ImageSource icon, int order, Key gestureKey, ModifierKeys modifiers)
            : base(header, toolTip, icon, order)
        {
            Requires.NotNull(controller, "controller");
            this.screenName = screenName;
            this.controller = controller;
            command = new RoutedCommand(string.IsNullOrEmpty(screenName) ? "ViewMenuItem" : screenName, typeof(ViewMenuItem));
            bindings = new[]
            {
                new CommandBinding(command, OnExecuted, OnCanExecute)
            };
            // The gesture belongs to this item's own command, so the shortcut triggers this item's
            // binding and controller and no other.
            command.InputGestures.Add(new KeyGesture(gestureKey, modifiers));
            controller.OnCreated(this);
        }

        public ViewMenuItem(string screenName, IViewMenuItemController controller, ILocalizedData header, ILocalizedData toolTip, int order, Key gestureKey, ModifierKeys modifiers)
            : base(header, toolTip, order)
        {
            Requires.NotNull(controller, "controller");
            this.screenName = screenName;
            this.controller = controller;
            command = new RoutedCommand(string.IsNullOrEmpty(screenName) ? "ViewMenuItem" : screenName, typeof(ViewMenuItem));
            bindings = new[]
            {
                new CommandBinding(command, OnExecuted, OnCanExecute)
            };
            command.InputGestures.Add(new KeyGesture(gestureKey, modifiers));
            controller.OnCreated(this);
        }

        /// <summary>
        /// Forwards execution to the controller and passes the item, so one controller can serve
        /// many items.
        /// </summary>
        private void OnExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            controller.OnExecuted(this);
        }

        /// <summary>
        /// Reads the field directly; a change reaches the UI only after a requery, which the
        /// IsEnabled setter requests.
        /// </summary>
        private void OnCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = enabled;
        }
    }
}
