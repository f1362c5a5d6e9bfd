/*
 * Hosts tool view models in a docking manager and keeps, per view group, a most-recently-activated
 * stack of panes. The Tools property follows the data context: each new collection is hooked
 * through a weak collection-changed listener, its tools become content and are pushed onto their
 * group stacks, and removals hand activation to another pane. Activating a pane takes its
 * container's previous pane window out of full screen. Full screen moves the active document's
 * content into FullScreen and maximizes, and leaving it restores both. The window stays on a
 * visible monitor, re-maximizes after display changes, and closing can be vetoed or reported to
 * bound commands.
 */
namespace ALVATRO.Workbench.Shell.Views
{
    using System;
    using System.Collections 
        . Generic;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Input;
    using System.Windows.Threading;
    using ALVATRO.Framework.Presentation.Docking;
    using ALVATRO.ToolPattern;
    using ALVATRO.ToolPattern.Collections;
    using ALVATRO.ToolPattern.Presentation.Shell;
    using ALVATRO.Workbench.Shell.ViewModels;
    using Xceed.Wpf.AvalonDock.Layout;
    using Microsoft.Win32;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// Interaction logic for WindowView.xaml
    /// </summary>
    public partial class WindowView : Window, IPaneWindow, IFullScreenWindow
    {
        #region Commands
        /// <summary>
        /// Chosen once, when the type is initialized, from the OneTool setting; a later change to
        /// that setting does not change the key.
        /// </summary>
        public static string StyleKey = AppSettings.Current.Workbench.OneTool ? "SEWorkbench-WindowView-OneTool" : "SEWorkbench-WindowView";

        /// <summary>
        /// OnCloseExecuted, OnMinimizeExecuted, OnMaximizeExecuted and OnRestoreExecuted below
        /// forward these commands to SystemCommands for this window.
        /// </summary>
        public static readonly RoutedCommand CloseCommand = new RoutedCommand("Close", typeof(WindowView));

        public static readonly RoutedCommand MinimizeCommand = new RoutedCommand("Minimize", typeof(WindowView));

        public static readonly RoutedCommand MaximizeCommand = new RoutedCommand("Maximize", typeof(WindowView));

        public static readonly RoutedCommand RestoreCommand = new RoutedCommand("Restore", typeof(WindowView));
        #endregion

        #region Dependency properties

        /// <summary>
        /// Changes go to the static OnToolsChanged, which unhooks the old collection and then hooks
        /// the new one.
        /// </summary>
        public static readonly DependencyProperty ToolsProperty = DependencyProperty.Register("Tools", typeof(IEnumerable<ToolViewModel>), typeof(WindowView), new PropertyMetadata(new PropertyChangedCallback(WindowView.OnToolsChanged)));

        /// <summary>
        /// GroupStack.Push sets this to the pane it activates. Remove clears it when an active pane
        /// leaves a container that has no inactive panes.
        /// </summary>
        public static readonly DependencyProperty CurrentPaneProperty = DependencyProperty.Register("CurrentPane", typeof(ToolView), typeof(WindowView));

        public static readonly DependencyProperty CommandTargetProperty = DependencyProperty.Register("CommandTarget", typeof(IInputElement), typeof(WindowView));

        /// <summary>
        /// Private and bound in the constructor to the data context's Commands.Closing and
        /// Commands.Closed, so the view model learns of closing without a public property.
        /// </summary>
        private static readonly DependencyProperty ClosingCommandProperty = DependencyProperty.Register("ClosingCommand", typeof(ICommand), typeof(WindowView));

        private static readonly DependencyProperty ClosedCommandProperty = DependencyProperty.Register("ClosedCommand", typeof(ICommand), typeof(WindowView));

        /// <summary>
        /// Read-only from outside; only FullScreenSetup changes it, through the private setter, on
        /// entering and leaving full screen.
        /// </summary>
        private static readonly DependencyPropertyKey CurrentModePropertyKey = DependencyProperty.RegisterReadOnly("CurrentMode", typeof(DisplayMode), typeof(WindowView), new PropertyMetadata());

        public static readonly DependencyProperty CurrentModeProperty = CurrentModePropertyKey.DependencyProperty;

        /// <summary>
        /// Holds the active document's content while in full screen and is null otherwise.
        /// </summary>
        private static readonly DependencyPropertyKey FullScreenPropertyKey = DependencyProperty.RegisterReadOnly("FullScreen", typeof(Object), typeof(WindowView), new PropertyMetadata());

        public static readonly DependencyProperty FullScreenProperty = FullScreenPropertyKey.DependencyProperty;

        #endregion

        #region Member data

        /// <summary>
        /// Kept so UnhookTools can pass the same instance to RemoveListener. The weak event manager
        /// holds listeners weakly, so this field is also what keeps the listener alive.
        /// </summary>
        private CollectionChangedListener listener;

        /// <summary>
        /// Maps a view group name to its stack of panes, most recently activated first.
        /// </summary>
        private readonly Dictionary<String, GroupStack> groups = new Dictionary<string, GroupStack>();

        private FullScreenSetup fullScreen;

        /// <summary>
        /// DisableClosingWindow clears this. While it is false, every close attempt is cancelled in
        /// OnClosing.
        /// </summary>
        private bool canClose = true;

        #endregion

        #region Events

        public event EventHandler ContentChanged;

        public event EventHandler DisplayModeChanged;

        #endregion

        #region Properties

        public IEnumerable<ToolViewModel> Tools
        {
            get { return (IEnumerable<ToolViewModel>)this.GetValue(ToolsProperty); }
            set { this.SetValue(ToolsProperty, value); }
        }

        public ToolView CurrentPane
        {
            get { return (ToolView)this.GetValue(CurrentPaneProperty); }
            set { this.SetValue(CurrentPaneProperty, value); }
        }

        public IInputElement CommandTarget
        {
            get { return (IInputElement)this.GetValue(CommandTargetProperty); }
            set { this.SetValue(CommandTargetProperty, value); }
        }

        public DisplayMode CurrentMode
        {
            get { return (DisplayMode)this.GetValue(CurrentModeProperty); }
            private set { this.SetValue(CurrentModePropertyKey, value); }
        }

        public object FullScreen
        {
            get { return this.GetValue(FullScreenProperty); }
            private set { this.SetValue(FullScreenPropertyKey, value); }
        }

        /// <summary>
        /// True only when there is a current pane and its docking manager has an active document,
        /// the same condition FullScreenSetup.Enter needs to succeed.
        /// </summary>
        public bool HasActiveContent
        {
            get
            {
                ToolView current = this.CurrentPane;
                return current != null && Utilities.ActiveDocument(current.DockingManager) != null;
            }
        }

        #endregion

        #region Construction

        [SuppressMessage("Microsoft.Security", "CA2122", Justification = "Safe use of the method.")]
        public WindowView()
        {
            InitializeComponent();

            // These bindings have no source, so they resolve against the DataContext supplied by
            // the view model.
            this.SetBinding(ToolsProperty, new Binding("Tools"));

            this.SetBinding(ClosingCommandProperty, new Binding("Commands.Closing"));
            this.SetBinding(ClosedCommandProperty, new Binding("Commands.Closed"));

            // A priority binding uses its children in order and falls through when one yields no
            // usable value. The order is the window's focused element, the focused element of the
            // current pane's own pane, that pane, the current pane, and finally the window itself.
            PriorityBinding binding = new PriorityBinding();
            binding.Bindings.Add(new Binding("(FocusManager.FocusedElement)") { Source = this, Converter = UnsetValueConverter.Instance });
            binding.Bindings.Add(new Binding("CurrentPane.CurrentPane.(FocusManager.FocusedElement)") { Source = this, Converter = UnsetValueConverter.Instance });
            binding.Bindings.Add(new Binding("CurrentPane.CurrentPane") { Source = this, Converter = UnsetValueConverter.Instance });
            binding.Bindings.Add(new Binding("CurrentPane") { Source = this, Converter = UnsetValueConverter.Instance });
            binding.Bindings.Add(new Binding(".") { Source = this });
            this.SetBinding(CommandTargetProperty, binding);

            // A full-screen window is always maximized, so a change to Normal here is treated as
            // leaving full screen.
            this.StateChanged += this.OnStateChanged;

            ActivatableManager.Configure(this);
            FocusableManager.Configure(this);
            MonitorManager.Configure(this);
            
            // SystemEvents is static, so this subscription lasts until OnClosed removes it.
            SystemEvents.DisplaySettingsChanged += this.OnDisplaySettingsChanged;

            // The monitor lookup needs the window handle, which exists only from SourceInitialized
            // on.
            this.SourceInitialized += OnSourceInitialized;
        }

        private void OnSourceInitialized(object sender, EventArgs e)
        {
            // WPF positions are multiplied by these factors before they are compared with the
            // monitor work area.
            MonitorManager.GetDpiForMonitor(this, out double dpiX, out double dpiY);
            MonitorManager.MONITORINFO monitorInfo = MonitorManager.GetMonitorInfo(this);

            // A zero Size is treated as having no monitor information, and the window is left
            // where it is.
            if (monitorInfo.Size > 0)
            {
                // Moves the window only when it lies entirely beyond one edge of the work area; a
                // partly visible window stays. With a factor of 1 and a work area right edge of
                // 1920, Left 2000 moves but Left 1800 with Width 800 does not.
                if (this.Left*dpiX >= monitorInfo.WorkArea.Right || (this.Left+this.Width)*dpiX <= monitorInfo.WorkArea.Left || 
                    this.Top*dpiY >= monitorInfo.WorkArea.Bottom || (this.Top+this.Height)*dpiY <= monitorInfo.WorkArea.Top)
                {
                    // Only the position is reset to the work area's top-left corner; the size is
                    // kept.
                    this.Left = monitorInfo.WorkArea.Left / dpiX;
                    this.Top = monitorInfo.WorkArea.Top / dpiY;
                }
            }
        }

        void OnDisplaySettingsChanged(object sender, EventArgs e)
        {
            // Only maximized windows are adjusted; a Normal window keeps its coordinates.
            if (this.WindowState == WindowState.Maximized)
            {
                if (this.CurrentMode == DisplayMode.FullScreen)
                {
                    // Going to Normal raises StateChanged, which leaves full screen and queues the
                    // content restore at Background. Full screen is queued after that restore, so
                    // Enter finds the document with its content back.
                    this.WindowState = WindowState.Normal;
                    this.Dispatcher.InvokeAsync(SwitchToFullScreen, DispatcherPriority.Background);
                }
                else
                {
                    // Only manner found to recalculate maximized window Top/Left/Width/Height
                    this.WindowState = WindowState.Normal;
                    // Queued at Background so that the Normal state takes effect before the window
                    // is maximized again.
                    this.Dispatcher.InvokeAsync(() => this.WindowState = WindowState.Maximized, DispatcherPriority.Background);
                }
            }
        }

		#endregion

		#region Event handling

		/// <summary>
		/// Unhooking runs before hooking, so the single listener field is released before it is
		/// replaced.
		/// </summary>
		private static void OnToolsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            WindowView view = d as WindowView;
            if (view != null)
            {
                view.UnhookTools(e.OldValue as IEnumerable<ToolViewModel>);
                view.HookTools(e.NewValue as IEnumerable<ToolViewModel>);
            }
        }

        private void OnStateChanged(object sender, EventArgs e)
        {
            // Minimizing in full screen does not leave it; only a change to Normal does.
            if( this.CurrentMode == DisplayMode.FullScreen && this.WindowState == WindowState.Normal)
            {
                this.SwitchBackFromfullScreen();
            }
        }

        private void HookTools(IEnumerable<ToolViewModel> collection)
        {
            if (collection != null)
            {
                INotifyCollectionChanged changed = collection as INotifyCollectionChanged;
                if (changed != null)
                {
                    // There is one listener field, so only one collection is listened to at a
                    // time.
                    this.listener = new CollectionChangedListener(this.OnToolsChanged);
                    CollectionChangedEventManager.AddListener(changed, this.listener);
                }

                // Existing items are added whether or not the collection raises change
                // notifications.
                this.Add(collection);
            }
        }

        private void OnToolsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Every tool's pane window leaves full screen first, so no content stays detached in
            // FullScreen while panes are added or removed.
            Tools.Select(t => Utilities.View(t)).ForEach(SwitchBack);

            // Removals run before additions, so a Replace drops the old tool before the new one is
            // pushed. A Reset carries neither list and only raises ContentChanged.
            if (e.OldItems != null)
            {
                this.Remove(e.OldItems.OfType<ToolViewModel>());
            }

            if (e.NewItems != null)
            {
                this.Add(e.NewItems.OfType<ToolViewModel>());
            }

            this.OnContentChanged();
        }

        private void UnhookTools(IEnumerable<ToolViewModel> collection)
        {
            if (collection != null)
            {
                INotifyCollectionChanged changed = collection as INotifyCollectionChanged;
                if (changed != null)
                {
                    CollectionChangedEventManager.RemoveListener(changed, this.listener);
                    this.listener = null;
                }

                // Empties the manager's content and every group stack, not only the entries of
                // this collection.
                this.Clear();
            }
        }

        private void OnCloseExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            SystemCommands.CloseWindow(this);
        }

        private void OnMinimizeExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            SystemCommands.MinimizeWindow(this);
        }

        private void OnMaximizeExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            SystemCommands.MaximizeWindow(this);
        }

        private void OnRestoreExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            SystemCommands.RestoreWindow(this);
        }

        private void OnExpandProjectManagerExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            this.ProjectManager.IsExpanded = true;
        }

        private void OnExpandProjectManagerCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Expand is enabled only when the project manager has content and is collapsed;
            // collapse mirrors this.
            e.CanExecute = ProjectManager.HasContent && !ProjectManager.IsExpanded;
        }

        private void OnCollapseProjectManagerExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            this.ProjectManager.IsExpanded = false;
        }

        private void OnCollapseProjectManagerCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = ProjectManager.HasContent && ProjectManager.IsExpanded;
        }

        private void OnShowProjectManagerExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Tag serves as the show/hide flag for these commands: "Show" after show and null
            // after hide, and each command is enabled only in the opposite state.
            this.ProjectManager.Tag = "Show";
        }

        private void OnShowProjectManagerCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = ProjectManager.HasContent && ProjectManager.Tag == null;
        }

        private void OnHideProjectManagerExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            this.ProjectManager.Tag = null;
        }

        private void OnHideProjectManagerCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = ProjectManager.HasContent && ProjectManager.Tag != null;
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            // The closing command is skipped here, so the view model is not told of a vetoed
            // close.
            if (!this.canClose)
            {
                e.Cancel = true;
                return;
            }

            ICommand command = this.GetValue(ClosingCommandProperty) as ICommand;
            if (command != null)
            {
                // The command gets the CancelEventArgs and can set Cancel. The base class then
                // raises Closing with the same args.
                command.Execute(e);
            }

            base.OnClosing(e);

        }

        [SuppressMessage("Microsoft.Security", "CA2122", Justification = "Safe use of the method.")]
        protected override void OnClosed(EventArgs e)
        {
            // Undoes the constructor's subscription to the static event.
            SystemEvents.DisplaySettingsChanged -= this.OnDisplaySettingsChanged;

            ICommand command = this.GetValue(ClosedCommandProperty) as ICommand;
            if (command != null)
            {
                command.Execute(e);
            }

            base.OnClosed(e);
        }

        #endregion

        #region Generic helpers

        private void Add(IEnumerable<ToolViewModel> items)
        {
            items.ForEach(this.Add);
        }

        private void Add(ToolViewModel item)
        {
            // Each added tool replaces the manager's content, so after a batch the last tool is
            // the content. Each tool is also pushed and activated in its group in turn.
            this.manager.Content = item;
            GroupStack.Push(item, this);
        }

        private void Remove(IEnumerable<ToolViewModel> items)
        {
            items.ForEach(this.Remove);
        }

        /// <summary>
        /// If the pane is active and hosted in a pane window, the first inactive pane of its
        /// container is activated in its place, or the window's CurrentPane is cleared when none
        /// remain. The view then leaves the inactive list and its group stack. ContentChanged is
        /// raised once per removed item and again by the caller.
        /// </summary>
        private void Remove(ToolViewModel item)
        {
            ToolView view = Utilities.View(item);
            PaneContainer container = view.Container;

            if (Utilities.IsActive(view))
            {
                IPaneWindow window = Utilities.PaneWindow(view);
                if (window != null)
                {
                    if (container.InactivePanes.Count > 0)
                    {
                        // Activate pushes the chosen pane to the top of its group and makes it its
                        // window's CurrentPane.
                        ToolView pane = container.InactivePanes[0];
                        if (pane != null)
                        {
                            this.Activate(pane);
                        }
                    }
                    else
                    {
                        window.CurrentPane = null;
                    }
                }
            }

            // Runs for active and inactive panes alike; for an active one, this happens after its
            // successor has been activated.
            container.InactivePanes.Remove(view);
            GroupStack.Remove(view, Utilities.ViewGroup(item), this);

            this.OnContentChanged();
        }

        private void Clear()
        {
            this.manager.Content = null;
            this.groups.Clear();
        }

        /// <summary>
        /// Takes the window of the container's current active pane out of full screen first, then
        /// makes the view the active pane and pushes it onto its group stack.
        /// </summary>
        internal void Activate(ToolView view)
        {
            ToolView pane = view.Container.ActivePane;
            this.SwitchBack(pane);

            view.Container.ActivePane = view;
            GroupStack.Push(view, Utilities.ViewGroup(view), this);
        }

        /// <summary>
        /// Inside the class, this.Activate() with no arguments resolves to Window.Activate, not to
        /// this explicit member or the ToolView overload, so nothing recurses.
        /// </summary>
        void IPaneWindow.Activate()
        {
            this.Activate();
        }

        /// <summary>
        /// Does nothing without a current pane, or when its docking manager has no active document
        /// and Enter returns null. Otherwise DisplayModeChanged is raised after the window is
        /// maximized and in FullScreen mode, and the context menu's close item is disabled.
        /// </summary>
        public void SwitchToFullScreen()
        {
            ToolView current = this.CurrentPane;
            if (current != null)
            {
                this.fullScreen = FullScreenSetup.Enter(current, this);
                if (this.fullScreen != null)
                {
                    this.OnDisplayModeChanged();
                    this.Activate();
                    MonitorManager.EnableContextMenuCloseButton(this, false);
                }
            }
        }

        public void SwitchBackFromfullScreen()
        {
            // Does nothing when not in full screen, which SwitchBack and OnStateChanged rely on.
            // Dispose resets CurrentMode before changing WindowState, so the StateChanged it may
            // raise does not re-enter here while the field is still set.
            if (this.fullScreen != null)
            {
                this.fullScreen.Dispose();
                this.fullScreen = null;

                this.OnDisplayModeChanged();
                this.Activate();
                MonitorManager.EnableContextMenuCloseButton(this, true);
            }
        }

        private void SwitchBack(ToolView view)
        {
            // The window found may be another window than this one. Only windows that support full
            // screen and are in full-screen mode are switched back.
            IPaneWindow window = Utilities.PaneWindow(view);
            if (window != null)
            {
                IFullScreenWindow other = window as IFullScreenWindow;
                if (other != null && other.CurrentMode == DisplayMode.FullScreen)
                {
                    other.SwitchBackFromfullScreen();
                }
            }
        }

        private void OnContentChanged()
        { 
            // Raises the event on the UI thread. From another thread it calls itself again
            // synchronously through the dispatcher, so the caller waits for the handlers.
            if (this.CheckAccess())
            {
                Event.Raise(this.ContentChanged, this);
            }
            else
            {
                this.Dispatcher.Invoke(OnContentChanged);
            }
        }

        private void OnDisplayModeChanged()
        {
            if (this.CheckAccess())
            {
                Event.Raise(this.DisplayModeChanged, this);
            }
            else
            {
                this.Dispatcher.Invoke(this.OnDisplayModeChanged);
            }
        }

        internal void DisableClosingWindow(bool disable)
        {
            this.canClose = !disable;
        }
        #endregion

        #region private class GroupStack

        /// <summary>
        /// A singly linked list per group, most recently pushed first. Pushing a pane that is
        /// already present moves it to the head, so there are no duplicates. Peek returns the first
        /// pane that is still active, which need not be the head.
        /// </summary>
        private class GroupStack
        {
            private class Entry
            {
                internal ToolView pane;
                internal Entry next;
            }

            private GroupStack() { }

            private Entry head;

            private IEnumerable<ToolView> Items
            {
                get
                {
                    Entry iterator = this.head;
                    while (iterator != null)
                    {
                        yield return iterator.pane;
                        iterator = iterator.next;
                    }
                }
            }

            /// <summary>
            /// Returns a lazy walk over the live list, so changes made during enumeration show up
            /// in it. An unknown group yields an empty sequence.
            /// </summary>
            internal static IEnumerable<ToolView> Stack(string group, WindowView owner)
            {
                GroupStack stack;
                if (owner.groups.TryGetValue(group, out stack))
                {
                    return stack.Items;
                }
                return Enumerable.Empty<ToolView>();
            }

            /// <summary>
            /// Creates the group's stack on first use. After reordering, the pane's window gets it
            /// as CurrentPane and is activated, then the pane itself is activated.
            /// </summary>
            internal static void Push(ToolView pane, string group, WindowView owner)
            {
                var groups = owner.groups;

                GroupStack stack;
                if (!groups.TryGetValue(group, out stack))
                {
                    stack = new GroupStack();
                    groups.Add(group, stack);
                }
                stack.Push(pane);

                IPaneWindow window = Utilities.PaneWindow(pane);
                if (window != null)
                {
                    window.CurrentPane = pane;
                    window.Activate();
                }

                pane.Activate();
            }

            internal static void Push(ToolViewModel tool, WindowView owner)
            {
                Push(Utilities.View(tool), Utilities.ViewGroup(tool), owner);
            }

            /// <summary>
            /// Example: with B→A→C, pushing C finds A.next is C, unlinks it and makes it head,
            /// giving C→B→A. Pushing D then gives D→C→B→A, and pushing D again leaves the list
            /// unchanged.
            /// </summary>
            private void Push(ToolView pane)
            {
                if (this.head == null)
                {
                    this.head = new Entry { pane = pane };
                    return;
                }
                if (this.head.pane == pane)
                {
                    return;
                }

                for (Entry entry = this.head; entry.next != null; entry = entry.next)
                {
                    if (entry.next.pane == pane)
                    {
                        Entry next = entry.next;
                        entry.next = next.next;
                        next.next = head;
                        head = next;
                        return;
                    }
                }

                this.head = new Entry { pane = pane, next = head };
            }

            internal static void Remove(ToolView pane, string group, WindowView owner)
            {
                GroupStack stack;
                if (owner.groups.TryGetValue(group, out stack))
                {
                    stack.Remove(pane);
                }
            }

            internal static void Remove(ToolViewModel tool, WindowView owner)
            {
                Remove(Utilities.View(tool), Utilities.ViewGroup(tool), owner);
            }

            /// <summary>
            /// Unlinks the first matching entry, and an unknown pane is ignored. Example: removing
            /// B from C→B→A gives C→A, and removing C then makes A the head.
            /// </summary>
            private void Remove(ToolView pane)
            {
                if (this.head == null)
                {
                    return;
                }
                if (this.head.pane == pane)
                {
                    this.head = head.next;
                    return;
                }

                for (Entry entry = this.head; entry.next != null; entry = entry.next)
                {
                    if (entry.next.pane == pane)
                    {
                        entry.next = entry.next.next;
                        return;
                    }
                }
            }

            /// <summary>
            /// Takes the dictionary rather than an owner. Returns null for an unknown group or when
            /// no entry is active.
            /// </summary>
            internal static ToolView Peek(string group, Dictionary<string, GroupStack> groups)
            {
                GroupStack stack;
                if (groups.TryGetValue(group, out stack))
                {
                    return stack.Peek();
                }
                return null;
            }

            private ToolView Peek()
            {
                for (Entry entry = this.head; entry != null; entry = entry.next)
                {
                    if (Utilities.IsActive(entry.pane))
                    {
                        return entry.pane;
                    }
                }
                return null;
            }
        }

        #endregion

        #region private class CollectionChangedListener

        /// <summary>
        /// Forwards events delivered by CollectionChangedEventManager to the callback. Returning
        /// false for other managers tells WPF the event was not handled.
        /// </summary>
        private class CollectionChangedListener : IWeakEventListener
        {
            private readonly NotifyCollectionChangedEventHandler callback;

            internal CollectionChangedListener(NotifyCollectionChangedEventHandler callback)
            {
                this.callback = callback;
            }

            bool IWeakEventListener.ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
            {
                if (managerType == typeof(CollectionChangedEventManager))
                {
                    callback.Invoke(sender, (NotifyCollectionChangedEventArgs)e);
                    return true;
                }

                return false;
            }
        }

        #endregion

        #region private class FullScreenSetup

        /// <summary>
        /// Only Enter creates an instance, and only when there is an active document. The
        /// constructor moves that document's content into the window's FullScreen property,
        /// remembers the window state, maximizes and sets FullScreen mode. Dispose reverses each
        /// step.
        /// </summary>
        class FullScreenSetup : IDisposable
        {
            private event EventHandler Disposed;

            private readonly ToolView current;
            private readonly LayoutContent content;
            private readonly WindowView window;
            private WindowState state;

            private FullScreenSetup(ToolView current, LayoutContent content, WindowView window)
            {
                this.current = current;
                this.content = content;
                this.window = window;

                Initialize();
            }

            private void Initialize()
            {
                // The content is taken out of the layout before FullScreen receives it, so the
                // object is never held by both at once.
                object model = this.content.Content;
                this.content.Content = null;
                this.window.FullScreen = model;

                // Remembered for Dispose. A window that was already maximized stays maximized
                // after leaving full screen.
                this.state = this.window.WindowState;
                if (this.state != WindowState.Maximized)
                {
                    this.window.WindowState = WindowState.Maximized;
                }

                this.window.CurrentMode = DisplayMode.FullScreen;
            }

            internal static FullScreenSetup Enter(ToolView current, WindowView window)
            {
                LayoutContent content = Utilities.ActiveDocument(current.DockingManager);
                if (content != null)
                {
                    return new FullScreenSetup(current, content, window);
                }
                return null;
            }

            public void Dispose()
            {
                object model = this.window.FullScreen;
                this.window.FullScreen = null;

                // The content goes back to the layout at Background priority, after FullScreen has
                // already been cleared.
                this.window.Dispatcher.InvokeAsync(() => this.content.Content = model, DispatcherPriority.Background);

                // Set before WindowState changes, so OnStateChanged sees Normal mode and does not
                // call SwitchBackFromfullScreen again.
                this.window.CurrentMode = DisplayMode.Normal;

                if (this.state != WindowState.Maximized)
                {
                    this.window.WindowState = state;
                }

                Event.Raise(this.Disposed, this);
            }
        }
        #endregion
    }
}
