/*
 * Backs the shell's main window. It exposes the controller's tools, the first project manager
 * extension, a sorted toolbar view, the user name and the brand title, and raises change
 * notifications when their sources change. Window closing and drag-and-drop arrive as commands:
 * closing goes to the controller, while drag commands are republished as events and always marked
 * handled. When View is first assigned, full-screen commands are resolved from the work item and
 * bound to localized keyboard shortcuts on the view. The window's display-mode changes are then
 * copied into the controller.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.ComponentModel;
using ALVATRO.ToolPattern.Extensibility;
using ALVATRO.ToolPattern.Localization;
using ALVATRO.ToolPattern.Presentation;
using ALVATRO.ToolPattern.Presentation.Commands;
using ALVATRO.ToolPattern.Presentation.Shell;
using ALVATRO.ToolPattern.Presentation.ViewModels;
using ALVATRO.ToolPattern.Security;
using ALVATRO.Workbench.Shell.Views;
using CommonServiceLocator;
using ALVATRO.ToolPattern.Presentation.Shell.Extensibility;
using ALVATRO.ToolPattern.Unity;
using JaldaVex.Business;

namespace ALVATRO.Workbench.Shell.ViewModels
{
    public class WindowViewModel : ViewModel<ApplicationController>
    {
        private const string CommandResourceKey = "http://zallanex-electric.com/workbench/localization/ShellCommandsResources";
        private readonly IExtensionPoint<ToolBarItem> toolBar;
        private readonly IExtensionPoint<ViewModel> projectManager;
        private readonly ISecurityManager securityManager;
        private readonly ILocalizationProvider localizationProvider;
        private ICollectionView toolBarItems;

        private IBrandInformation brandInformation;

        /// <summary>
        /// securityManager may be null, and the brand information may be missing. When present, its
        /// title changes become TitleText notifications. Initialize runs after all fields are set.
        /// </summary>
        public WindowViewModel(IExtensionPoint<ToolBarItem> toolBar, IExtensionPoint<ViewModel> projectManager, ISecurityManager securityManager, ILocalizationProvider localizationProvider, ApplicationController controller) : base(controller)
        {
            Requires.NotNull(toolBar, "toolBar");
            Requires.NotNull(projectManager, "projectManager");
            Requires.NotNull(localizationProvider, "localizationProvider");
            this.toolBar = toolBar;
            this.projectManager = projectManager;
            this.securityManager = securityManager;
            this.localizationProvider = localizationProvider;

            brandInformation = controller.WorkItem.GetInstance<IBrandInformation>();
            if (brandInformation != null)
            {
                brandInformation.ApplicationTitleChanged += this.brandInformation_ApplicationTitleChanged;
            }

            Initialize();
        }

        #region Properties

        public ObservableCollection<ToolViewModel> Tools
        {
            get { return Controller.Tools; }
        }

        /// <summary>
        /// Null when no project manager extension is composed; recomposition raises a notification
        /// for this property.
        /// </summary>
        public ViewModel ProjectManager
        {
            get { return projectManager.FirstOrDefault(); }
        }

        /// <summary>
        /// Built on first read from the toolbar extension point's default collection view and
        /// sorted ascending by each item's Order. The null check makes sure the Recomposed handler
        /// is subscribed only once.
        /// </summary>
        public ICollectionView ToolBarItems
        {
            get
            {
                if (toolBarItems == null)
                {
                    this.toolBarItems = CollectionViewSource.GetDefaultView(toolBar);
                    this.toolBarItems.SortDescriptions.Add(new SortDescription("Order", ListSortDirection.Ascending));

                    this.toolBar.Recomposed += this.OnToolBarRecomposed;
                }

                return this.toolBarItems;
            }
        }

        /// <summary>
        /// An empty string when no security manager was supplied or it has no user name; refreshed
        /// on login and logout.
        /// </summary>
        public string UserName
        {
            get 
            {
                if (securityManager == null)
                {
                    return string.Empty;
                }

                return securityManager.UserName ?? string.Empty;
            }
        }

        /// <summary>
        /// Null unless a WindowSettingsExtension is attached, which AttachExtensions does only in
        /// one-tool mode.
        /// </summary>
        public IWindowStateSettings Settings
        {
            get
            {
                WindowSettingsExtension extension = this.Extensions.Find<WindowSettingsExtension>();
                if (extension != null)
                    return extension.Settings;

                return null;
            }
        }

        public string TitleText
        {
            get
            {
                // brandInformation may be null, and like the constructor this getter checks
                // for it.
                return brandInformation != null ? brandInformation.ApplicationTitle : string.Empty;
            }
        }
        #endregion

        private void brandInformation_ApplicationTitleChanged(object sender, EventArgs e)
        {
            OnPropertyChanged("TitleText");
        }

        #region Overrides

        /// <summary>
        /// The settings extension is added only when the workbench's OneTool setting is on. The
        /// global command dispatcher is always added and then activated, and the Find relies on
        /// that Add.
        /// </summary>
        protected override void AttachExtensions()
        {
            base.AttachExtensions();

            if(AppSettings.Current.Workbench.OneTool)
                Extensions.Add(this.Controller.WorkItem.GetInstance<WindowSettingsExtension>());
            Extensions.Add(this.Controller.WorkItem.GetInstance<GlobalCommandDispatcherExtension>("ShellGlobalCommands"));
            Extensions.Find<GlobalCommandDispatcherExtension>().Activate();
        }

        protected override void InitializeComponent()
        {
            base.InitializeComponent();

            this.projectManager.Recomposed += this.OnProjectManagerRecomposed;

            if (securityManager != null)
            {
                this.securityManager.LoggedIn += this.OnUserLoggedIn;
                this.securityManager.LoggedOut += this.OnUserLoggedOut;
            }

            this.Commands.Add("Closing", CommandModelFactory.Create<CancelEventArgs>(this.OnClosingExecuted));
            this.Commands.Add("Closed", CommandModelFactory.Create<EventArgs>(this.OnClosedExecuted));
            this.Commands.Add("DragEnter", CommandModelFactory.Create<DragEventArgs>(this.OnDragEnter));
            this.Commands.Add("DragOver", CommandModelFactory.Create<DragEventArgs>(this.OnDragOver));
            this.Commands.Add("DragLeave", CommandModelFactory.Create<DragEventArgs>(this.OnDragLeave));
            this.Commands.Add("Drop", CommandModelFactory.Create<DragEventArgs>(this.OnDrop));

            this.PropertyChanged += OnPropertyChangedPrivate;
        }



        /// <summary>
        /// Unsubscribes on the first View change whatever the view's type, so shortcuts are bound
        /// only once. BindGestures casts View to UIElement, so any other View type throws there.
        /// </summary>
        private void OnPropertyChangedPrivate(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName.Equals("View"))
            {
                AddFullScreenCommands();

                IFullScreenWindow fullScreenWindow = this.View as IFullScreenWindow;
                if (fullScreenWindow != null)
                {
                    fullScreenWindow.ContentChanged += this.OnWindowContentChanged;
                    fullScreenWindow.DisplayModeChanged += this.OnWindowDisplayModeChanged;
                }

                this.PropertyChanged -= OnPropertyChangedPrivate;
            }
        }
        #endregion

        #region Events

        public event DragEventHandler DragEnter;
        public event DragEventHandler DragOver;
        public event DragEventHandler DragLeave;
        public event DragEventHandler Drop;

        #endregion

        #region Event Handlers

        /// <summary>
        /// Runs only after ToolBarItems has been read, so toolBarItems is set; Refresh reapplies
        /// the Order sort to the recomposed items.
        /// </summary>
        private void OnToolBarRecomposed(object sender, RecomposeEventArgs<ToolBarItem> e)
        {
            this.toolBarItems.Refresh();
        }

        private void OnProjectManagerRecomposed(object sender, RecomposeEventArgs<ViewModel> e)
        {
            OnPropertyChanged("ProjectManager");
        }

        /// <summary>
        /// Copies the window's new display mode into the controller; a sender that is not an
        /// IFullScreenWindow is ignored.
        /// </summary>
        private void OnWindowDisplayModeChanged(object sender, EventArgs e)
        {
            IFullScreenWindow window = sender as IFullScreenWindow;
            if (window != null)
            {
                Controller.CurrentMode = window.CurrentMode;
            }
        }

        /// <summary>
        /// A content change makes ToggleMode re-query its CanExecute.
        /// </summary>
        void OnWindowContentChanged(object sender, EventArgs e)
        {
            Commands["ToggleMode"].RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Indexer assignment replaces any existing entries. ReturnFromFullScreen is resolved with
        /// the view supplied as its IFullScreenWindow dependency. Each command then gets a key
        /// binding whose shortcut text comes from the shell command resources.
        /// </summary>
        private void AddFullScreenCommands()
        {
            this.Commands["ToggleMode"] = this.Controller.WorkItem.GetInstance<ICommandModel>("ToggleDisplayMode");
            this.Commands["ReturnFromFullScreen"] = this.Controller.WorkItem.With(this.View as IFullScreenWindow).GetInstance<ICommandModel>("ReturnFromFullScreen");

            this.BindGestures(
                "ToggleMode", 
                (string)localizationProvider.GetLocalizedData(CommandResourceKey, "ToggleModeCommandName").Data,
                (string)localizationProvider.GetLocalizedData(CommandResourceKey, "ToggleModeCommandShortcut").Data);
            this.BindGestures(
                "ReturnFromFullScreen", 
                (string)localizationProvider.GetLocalizedData(CommandResourceKey, "ReturnFromFullScreenCommandName").Data,
                (string)localizationProvider.GetLocalizedData(CommandResourceKey, "ReturnFromFullScreenCommandShortcut").Data);
        }

        /// <summary>
        /// Parses the shortcut text, for example "Ctrl+Shift+F", into a KeyGesture and binds it to
        /// the named command with the view as its parameter. Text that KeyGestureConverter cannot
        /// parse throws.
        /// </summary>
        private void BindGestures(String commandName, string visibleName, string shortcut)
        {
            KeyGestureConverter converter     = new KeyGestureConverter();
            KeyBinding          binding       = new KeyBinding( (ICommand) this.Commands[commandName], (KeyGesture) converter.ConvertFrom(shortcut));
            binding.CommandParameter          = this.View;
            ((UIElement)this.View).InputBindings.Add(binding);
        }

        /// <summary>
        /// Both login and logout refresh UserName and make WPF re-query every command's CanExecute.
        /// </summary>
        void OnUserLoggedIn(object sender, EventArgs e)
        {
            OnPropertyChanged("UserName");
            CommandManager.InvalidateRequerySuggested();
        }

        void OnUserLoggedOut(object sender, EventArgs e)
        {
            OnPropertyChanged("UserName");
            CommandManager.InvalidateRequerySuggested();
        }

        /// <summary>
        /// A missing parameter is passed to the controller as null.
        /// </summary>
        private void OnClosingExecuted(object sender, ExecutedEventArgs<CancelEventArgs> e)
        {
            Controller.OnShellClosing(e.Parameter);
        }

        private void OnClosedExecuted(object sender, ExecutedEventArgs<EventArgs> e)
        {
            Controller.OnShellClosed(e.Parameter);
        }

        /// <summary>
        /// Effects is reset to None before subscribers run, so the drag is refused unless a handler
        /// sets an effect. Handled is always set, so the event stops routing here.
        /// </summary>
        private void OnDragEnter(object sender, ExecutedEventArgs<DragEventArgs> e)
        {
            DragEventArgs parameter = e.Parameter;
            parameter.Effects = DragDropEffects.None;
            DragEventHandler dragEnter = this.DragEnter;
            if (dragEnter != null)
            {
                dragEnter(this, parameter);
            }
            parameter.Handled = true;
        }

        /// <summary>
        /// Same pattern as DragEnter: the effect is cleared before DragOver subscribers run, and
        /// the event is then marked handled.
        /// </summary>
        private void OnDragOver(object sender, ExecutedEventArgs<DragEventArgs> e)
        {
            DragEventArgs parameter = e.Parameter;
            parameter.Effects = DragDropEffects.None;
            DragEventHandler dragOver = this.DragOver;
            if (dragOver != null)
            {
                dragOver(this, parameter);
            }
            parameter.Handled = true;
        }

        /// <summary>
        /// Leave and Drop keep the incoming Effects value; they only republish the event and mark
        /// it handled.
        /// </summary>
        private void OnDragLeave(object sender, ExecutedEventArgs<DragEventArgs> e)
        {
            DragEventArgs parameter = e.Parameter;
            DragEventHandler dragLeave = this.DragLeave;
            if (dragLeave != null)
            {
                dragLeave(this, parameter);
            }
            parameter.Handled = true;
        }

        private void OnDrop(object sender, ExecutedEventArgs<DragEventArgs> e)
        {
            DragEventArgs parameter = e.Parameter;
            DragEventHandler drop = this.Drop;
            if (drop != null)
            {
                drop(this, parameter);
            }
            parameter.Handled = true;
        }

        #endregion
    }
}
