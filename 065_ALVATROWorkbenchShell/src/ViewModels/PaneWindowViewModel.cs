namespace ALVATRO.Workbench.Shell.ViewModels
{
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Input;
    using Microsoft.Practices.ServiceLocation;
    using ALVATRO.ToolPattern;
    using ALVATRO.ToolPattern.Localization;
    using ALVATRO.ToolPattern.Presentation;
    using ALVATRO.ToolPattern.Presentation.ViewModels;
    using ALVATRO.ToolPattern.Unity;
    using ALVATRO.Workbench.Shell.Views;

    /// <summary>
    /// View model for pane window.
    /// </summary>
    public class PaneWindowViewModel : ViewModel<ApplicationController>
    {
        /// <summary>
        /// Specifies key for shell commands resources.
        /// </summary>
        private const string CommandResourceKey = "http://zallanex-electric.com/workbench/localization/ShellCommandsResources";

        /// <summary>
        /// Holds localization provider.
        /// </summary>
        private readonly ILocalizationProvider localizationProvider;

        /// <summary>
        /// Initializes a new instance of the <see cref="PaneWindowViewModel"/> class.
        /// </summary>
        /// <param name="localizationProvider">Localization provider.</param>
        /// <param name="controller">Application's controller instance.</param>
        public PaneWindowViewModel(ILocalizationProvider localizationProvider, ApplicationController controller)
            : base(controller)
        {
            // The provider is stored before Initialize is called, because initialization hooks the
            // handler that later reads localized command names.
            Requires.NotNull(localizationProvider, "localizationProvider");
            this.localizationProvider = localizationProvider;
            this.Initialize();
        }

        /// <summary>
        /// Initializes component.
        /// </summary>
        protected override void InitializeComponent()
        {
            this.PropertyChanged += this.OnPropertyChangedPrivate;
        }

        /// <summary>
        /// Called when one of properties is changed.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Event data.</param>
        private void OnPropertyChangedPrivate(object sender, PropertyChangedEventArgs e)
        {
            // Full screen commands need the view, both as the target window and as the element
            // that receives the key bindings, so setup waits until View is first assigned.
            if (e.PropertyName.Equals("View"))
            {
                // This runs only once because the handler unsubscribes itself right after, so
                // assigning View again adds no more bindings.
                this.AddFullScreenCommands();
                this.PropertyChanged -= this.OnPropertyChangedPrivate;
            }
        }

        /// <summary>
        /// Adds commands for switching fullscreen.
        /// </summary>
        private void AddFullScreenCommands()
        {
            // Both commands come from the controller's work item. ReturnFromFullScreen is resolved
            // with the view supplied as its IFullScreenWindow dependency.
            this.Commands["ToggleMode"] = this.Controller.WorkItem.GetInstance<ICommandModel>("ToggleDisplayMode");
            this.Commands["ReturnFromFullScreen"] = this.Controller.WorkItem.With(this.View as IFullScreenWindow).GetInstance<ICommandModel>("ReturnFromFullScreen");

            // The shortcut text is localized and parsed by KeyGestureConverter, so each language's
            // resource must hold a valid gesture string such as "Ctrl+F11".
            this.BindGestures("ToggleMode", (string)this.localizationProvider.GetLocalizedData(CommandResourceKey, "ToggleModeCommandName").Data, (string)this.localizationProvider.GetLocalizedData(CommandResourceKey, "ToggleModeCommandShortcut").Data);
            this.BindGestures("ReturnFromFullScreen", (string)this.localizationProvider.GetLocalizedData(CommandResourceKey, " ReturnFromFullScreenCommandName").Data, (string)this.localizationProvider.GetLocalizedData(CommandResourceKey, "ReturnFromFullScreenCommandShortcut").Data);
        }

        /// <summary>
        /// Binds keyboard keys combination to commands.
        /// </summary>
        /// <param name="commandName">Command name.</param>
        /// <param name="visibleName">Name of command for short cut action.</param>
        /// <param name="shortcut">Keyboard combination.</param>
        private void BindGestures(string commandName, string visibleName, string shortcut)
        {
            // ConvertFrom throws on a string it cannot parse, which makes a bad shortcut resource
            // fail at the moment the view is assigned.
            KeyGestureConverter converter = new KeyGestureConverter();
            // The stored command model is cast directly to ICommand, so every entry registered in
            // Commands must implement it.
            KeyBinding keyBinding = new KeyBinding((ICommand)this.Commands[commandName], (KeyGesture)converter.ConvertFrom(shortcut));
            // The view is passed as the parameter so the command knows which window to switch.
            keyBinding.CommandParameter = this.View;
            ((UIElement)this.View).InputBindings.Add(keyBinding);
        }
    }
}
