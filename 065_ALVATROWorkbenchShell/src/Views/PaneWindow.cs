namespace ALVATRO.Workbench.Shell.Views
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Data;
    using System.Windows.Input;
    using Infragistics.Windows.Controls;
    using Infragistics.Windows.DockManager;
    using ALVATRO.ToolPattern.Presentation.Shell;
    using ALVATRO.ToolPattern.Presentation.ViewModels;

    /// <summary>
    /// Provides the floating host window for a .NET user control wrappered by a ContentPane, a derived class of a Infragistics.Windows.DockManager.ToolWindow.
    /// </summary>
    public class PaneWindow : PaneToolWindow, IPaneWindow, IFullScreenWindow
    {
        /// <summary>
        /// String containing key for style used for window in fullscreen mode.
        /// </summary>
        private const string FullScreenPanelWindowStyle = "SEPanelWindow_FullScreen";

        /// <summary>
        /// String containing key for style used for content pane in fullscreen mode.
        /// </summary>
        private const string FullScreenContentPaneStyle = "SEWorkbench_ContentPane_FullScreen";

        /// <summary>
        /// Holds current display mode.
        /// </summary>
        private DisplayMode displayMode;

        /// <summary>
        /// Dependency Property Object representing the CurrentPane value.
        /// </summary>
        public static readonly DependencyProperty CurrentPaneProperty = DependencyProperty.Register("CurrentPane", typeof(ContentPane), typeof(PaneWindow));

        /// <summary>
        /// Holds current command target.
        /// </summary>
        public static readonly DependencyProperty CommandTargetProperty = DependencyProperty.Register("CommandTarget", typeof(IInputElement), typeof(PaneWindow));

        /// <summary>
        /// Holds title binding.
        /// </summary>
        private readonly Binding title;

        /// <summary>
        /// Holds window instance.
        /// </summary>
        private Window window;

        /// <summary>
        /// Holds view model used in fullscreen mode.
        /// </summary>
        private ViewModel fullScreenViewModel;

        /// <summary>
        /// Holds split pane object used in fullscreen mode.
        /// </summary>
        private SplitPane fullScreenSplitPane;

        /// <summary>
        /// Holds content pane object used in fullscreen mode.
        /// </summary>
        private ContentPane fullscreenContentPane;

        /// <summary>
        /// Holds default style for window.
        /// </summary>
        private Style defaultStyle;

        /// <summary>
        /// Holds list of objects for all panes removed for fullscreen mode.
        /// </summary>
        private ICollection<FrameworkElement> panesRemovedForFullScreen = new List<FrameworkElement>();

        /// <summary>
        /// Holds window state before switching to fullscreen mode.
        /// </summary>
        private WindowState stateBeforeSwitchingToFullScreen = WindowState.Maximized;

        /// <summary>
        /// Occurs when current content is changed.
        /// </summary>
        public event EventHandler ContentChanged;

        /// <summary>
        /// Occurs when display mode is changed.
        /// </summary>
        public event EventHandler DisplayModeChanged;

        /// <summary>
        /// Gets current display mode.
        /// </summary>
        public DisplayMode CurrentMode
        {
            get
            {
                return this.displayMode;
            }
        }

        /// <summary>
        /// Gets or sets current pane.
        /// </summary>
        public ContentPane CurrentPane
        {
            get
            {
                return (ContentPane)this.GetValue(CurrentPaneProperty);
            }

            set
            {
                this.SetValue(CurrentPaneProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets command target.
        /// </summary>
        public IInputElement CommandTarget
        {
            get
            {
                return (IInputElement)this.GetValue(CommandTargetProperty);
            }

            set
            {
                this.SetValue(CommandTargetProperty, value);
            }
        }

        /// <summary>
        /// Gets is content available.
        /// </summary>
        public bool HasActiveContent
        {
            get
            {
                return this.IsContentAvailable();
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PaneWindow"/> class.
        /// </summary>
        public PaneWindow()
        {
            // The title reads the current pane's header, with an empty string when no pane is set;
            // it is applied only when the window is activated.
            this.title = new Binding("CurrentPane.Header")
            {
                Source = this,
                TargetNullValue = string.Empty
            };

            // The command target falls back in order: the focused element of the inner pane, the
            // inner pane, the current pane, and finally this window.
            PriorityBinding binding = new PriorityBinding();
            // UnsetValueConverter lets a null at one level fall through to the next binding in the
            // priority list.
            binding.Bindings.Add(new Binding("CurrentPane.CurrentPane.(FocusManager.FocusedElement)") { Source = this, Converter = UnsetValueConverter.Instance });
            binding.Bindings.Add(new Binding("CurrentPane.CurrentPane") { Source = this, Converter = UnsetValueConverter.Instance });
            binding.Bindings.Add(new Binding("CurrentPane") { Source = this, Converter = UnsetValueConverter.Instance });
            binding.Bindings.Add(new Binding() { Source = this });
            this.SetBinding(CommandTargetProperty, binding);

            // This watches ToolWindow.WindowState, so any restore to Normal while in full screen
            // also leaves full screen mode.
            var descriptor = System.ComponentModel.DependencyPropertyDescriptor.FromProperty(ToolWindow.WindowStateProperty, typeof(ToolWindow));
            if (descriptor != null)
            {
                descriptor.AddValueChanged(this, this.OnPaneWindowStateChanged);
            }
        }

        /// <summary>
        /// Called when content is changed.
        /// </summary>
        /// <param name="oldContent">Old content.</param>
        /// <param name="newContent">New content.</param>
        protected override void OnContentChanged(object oldContent, object newContent)
        {
            // Size is captured before the base call and reapplied after it. An unset (NaN) size
            // falls back to the workbench defaults.
            var height = double.IsNaN(this.Height) ? AppSettings.Current.Workbench.DefaultHeight : this.Height;
            var width = double.IsNaN(this.Width) ? AppSettings.Current.Workbench.DefaultWidth : this.Width;

            base.OnContentChanged(oldContent, newContent);

            this.Height = height;
            this.Width = width;

            this.MinHeight = AppSettings.Current.Workbench.MinHeight;
            this.MinWidth = AppSettings.Current.Workbench.MinWidth;

            // Pane windows are unowned, taskbar-visible windows that can be minimized and
            // maximized on their own.
            this.IsOwnedWindow = false;
            this.AllowMaximize = true;
            this.AllowMinimize = true;
            this.ShowInTaskbar = true;
        }

        /// <summary>
        /// Called when the visual parent of this element in the visual tree is changed.
        /// </summary>
        /// <param name="oldParent">Previous visual parent.</param>
        protected override void OnVisualParentChanged(DependencyObject oldParent)
        {
            base.OnVisualParentChanged(oldParent);

            // The host window is cached here to serve as the target of the style and manager
            // configuration.
            this.window = this.Parent as Window;
            if (this.window != null)
            {
                // A resource reference lets the host window style follow runtime resource changes.
                this.window.SetResourceReference(FrameworkElement.StyleProperty, "PaneWindow_ToolWindowHostWindow");
                FocusableManager.Configure(this.window);
                MonitorManager.Configure(this.window);
            }
        }

        /// <summary>
        /// Called when mouse button is pressed.
        /// </summary>
        /// <param name="e">Event data.</param>
        protected override void OnPreviewMouseDown(MouseButtonEventArgs e)
        {
            UIElement element = e.OriginalSource as UIElement;
            // Mouse-down reaches the base handling only for non-UI sources or elements marked
            // focusable, so other clicks leave focus and activation unchanged.
            if (element == null || ShellWindow.GetFocusable(element))
            {
                base.OnPreviewMouseDown(e);
            }
        }

        /// <summary>
        /// Activates current window.
        /// </summary>
        void IPaneWindow.Activate()
        {
            // The title binding is attached on activation, so the window caption follows the
            // current pane header from then on.
            this.Activate();
            this.SetBinding(TitleProperty, this.title);
        }

        /// <summary>
        /// Called when pane window state is changed.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Event data.</param>
        private void OnPaneWindowStateChanged(object sender, EventArgs e)
        {
            // Restoring the window to Normal while in full screen is treated as a request to leave
            // full screen.
            if (this.displayMode == DisplayMode.FullScreen && this.WindowState == WindowState.Normal)
            {
                this.SwitchBackFromfullScreen();
            }
        }

        /// <summary>
        /// Switches to fullscreen mode.
        /// </summary>
        public void SwitchToFullScreen()
        {
            // CurrentPane must be a ToolView whose manager holds a DocumentContentHost with an
            // active document, or these casts throw; HasActiveContent checks exactly this chain.
            DocumentContentHost documentContainer = (DocumentContentHost)((ToolView)this.CurrentPane).manager.Content;
            ContentPane fullscreenPane = documentContainer.ActiveDocument;
            // The view model is taken off the active document before it is given to the full
            // screen pane, since one piece of content cannot appear in two places at once.
            this.fullScreenViewModel = (ViewModel)fullscreenPane.Content;
            fullscreenPane.Content = null;

            SplitPane splitPane = (SplitPane)this.Content;
            string paneHeader = (string)this.CurrentPane.Header;
            // Existing panes are collapsed rather than removed, so switching back only needs to
            // make them visible again.
            foreach (FrameworkElement pane in splitPane.Panes)
            {
                pane.Visibility = Visibility.Collapsed;
            }

            this.fullScreenSplitPane = new SplitPane();
            this.fullscreenContentPane = new ContentPane
            {
                Content = this.fullScreenViewModel,
                Header = paneHeader
            };

            this.fullscreenContentPane.SetResourceReference(FrameworkElement.StyleProperty, FullScreenContentPaneStyle);

            this.fullScreenSplitPane.Panes.Add(this.fullscreenContentPane);
            // The full screen pane is added after the collapse loop, so it is the only pane left
            // visible.
            splitPane.Panes.Add(this.fullScreenSplitPane);

            Style style = (Style)this.FindResource(FullScreenPanelWindowStyle);
            // The current style is kept so SwitchBackFromfullScreen can restore it.
            this.defaultStyle = this.Style;
            this.Style = style;

            // The mode is set before the window is maximized, so the window state handler does not
            // see a full screen window restored to Normal and switch straight back.
            this.displayMode = DisplayMode.FullScreen;
            this.stateBeforeSwitchingToFullScreen = this.WindowState;
            // An already maximized window is left as it is; otherwise it is maximized and its
            // previous state is kept for the return.
            if (this.WindowState != WindowState.Maximized)
            {
                this.stateBeforeSwitchingToFullScreen = this.WindowState;
                this.WindowState = WindowState.Maximized;
            }

            this.OnDisplayModeChanged();
            this.Activate();
        }

        /// <summary>
        /// Switches back from fullscreen mode.
        /// </summary>
        public void SwitchBackFromfullScreen()
        {
            // The active document at return time receives the view model. If another document
            // became active meanwhile, the content moves to that one.
            DocumentContentHost documentContainer = (DocumentContentHost)((ToolView)this.CurrentPane).manager.Content;
            ContentPane tabbedMdiPane = documentContainer.ActiveDocument;
            SplitPane splitPane = (SplitPane)this.Content;

            // Panes are removed from the outside in, and the content is detached before the view
            // model is handed back to the document.
            splitPane.Panes.Remove(this.fullScreenSplitPane);
            this.fullScreenSplitPane.Panes.Remove(this.fullscreenContentPane);
            this.fullscreenContentPane.Content = null;
            this.fullscreenContentPane = null;
            this.fullscreenContentPane = null;

            foreach (FrameworkElement pane in splitPane.Panes)
            {
                pane.Visibility = Visibility.Visible;
            }

            tabbedMdiPane.Content = this.fullScreenViewModel;

            // Windowed mode is set before the window state changes, so the state handler does not
            // re-enter this method.
            this.displayMode = DisplayMode.Windowed;
            this.Style = this.defaultStyle;

            // The state is restored only if it was not maximized, and it is then reset to
            // Maximized as the default for the next switch.
            if (this.stateBeforeSwitchingToFullScreen != WindowState.Maximized)
            {
                this.WindowState = this.stateBeforeSwitchingToFullScreen;
                this.stateBeforeSwitchingToFullScreen = WindowState.Maximized;
            }

            this.OnDisplayModeChanged();
            this.Activate();
        }

        /// <summary>
        /// Called when content is changed.
        /// </summary>
        private void OnContentChanged()
        {
            // When no handler is attached, nothing happens, not even a thread switch.
            if (this.ContentChanged != null)
            {
                if (!this.CheckAccess())
                {
                    // A call from another thread is replayed synchronously on the window's
                    // dispatcher, so handlers always run on the UI thread.
                    this.Dispatcher.Invoke(new Action(this.OnContentChanged));
                    return;
                }

                this.ContentChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Called when display mode is changed.
        /// </summary>
        private void OnDisplayModeChanged()
        {
            if (this.DisplayModeChanged != null)
            {
                if (!this.CheckAccess())
                {
                    // A call from another thread is sent to the UI thread and then returns; the
                    // replayed call raises the event there.
                    this.Dispatcher.Invoke(new Action(this.OnDisplayModeChanged));
                    return;
                }

                this.DisplayModeChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Provides detection of content availability.
        /// </summary>
        /// <returns>True if content is available, otherwise false.</returns>
        private bool IsContentAvailable()
        {
            // Each link of the chain used by SwitchToFullScreen is checked in turn, so true means
            // those casts and lookups will succeed.
            if (this.CurrentPane == null)
            {
                return false;
            }

            if (((ToolView)this.CurrentPane).manager == null)
            {
                return false;
            }

            DocumentContentHost container = ((ToolView)this.CurrentPane).manager.Content as DocumentContentHost;
            if (container == null)
            {
                return false;
            }

            ContentPane content = container.ActiveDocument;
            if (content == null)
            {
                return false;
            }

            // The active document must hold a ViewModel, because full screen moves exactly that
            // object.
            ViewModel view = content.Content as ViewModel;
            return view != null;
        }
    }
}
