namespace ALVATRO.ToolPattern.Presentation.Shell
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.ComponentModel.Composition.Hosting;
    using System.Windows;
    using System.Windows.Media;
    using Controllers;
    using Docking;
    using ToolPattern.Extensibility;
    using Localization;
    using Presentation.Shell.Extensibility;
    using Presentation.ViewModels;
    using WorkItems;

    public class Perspective : ViewsMenuScreenController, INotifyPropertyChanged, IPerspective
    {
        private readonly AggregateCatalog catalog = new AggregateCatalog();
        private readonly IExtensibilityManager extensibilityManager;
        private readonly IWorkspaceDocumentService workspaceDocumentService;
        private readonly List<Tuple<ViewModel, ViewMenuItem, ExtensionCatalog, Settings>> screens = new List<Tuple<ViewModel, ViewMenuItem, ExtensionCatalog, Settings>>();
        private const string IsPinned = "IsPinned";
        private bool enabled = true;
        private readonly ILocalizedData name;
        private readonly string iconBrush;
        private Brush icon;
        private bool active;

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Occurs when processing an perspective's inactivation.
        /// </summary>
        public event CancelEventHandler Inactivating;

        /// <summary>
        /// Occurs before an perspective has been inactivated.
        /// </summary>
        public event EventHandler Inactivated;

        /// <summary>
        /// Occurs when processing an perspective's activation.
        /// </summary>
        public event CancelEventHandler Activating;

        /// <summary>
        /// Occurs before an perspective has been activated.
        /// </summary>
        public event EventHandler Activated;

        /// <summary>
        /// Gets the name of the perspective. Type: <see cref="ILocalizedData"/>.
        /// </summary>
        public virtual ILocalizedData Name
        {
            // Subclasses built through the icon-only or work-item-only constructors never set a
            // name, so they must override this property or every read throws.
            get
            {
                if (this.name == null)
                {
                    throw ExceptionBuilder.NotOverridden("Name");
                }

                return this.name;
            }
        }

        /// <summary>
        /// Gets the file-based resource for the perspective's Icon. Type: <see cref="Brush"/>.
        /// </summary>
        public virtual Brush Icon
        {
            get
            {
                // The brush is looked up once and cached. While no Application exists, null is
                // returned and the lookup is tried again on the next read. If the resource is not
                // a Brush, the cast yields null, so the lookup repeats on every read.
                if (this.icon == null)
                {
                    // Only if you have defined an icon name...
                    if (this.iconBrush == null)
                    {
                        throw ExceptionBuilder.NotOverridden("Icon");
                    }

                    // ... And we have a valid application...
                    Application current = Application.Current;
                    if (current != null)
                    {
                        // ...Get the resource
                        this.icon = current.FindResource(this.iconBrush) as Brush;
                    }
                }

                return this.icon;
            }
        }

        /// <summary>
        /// Gets a boolean value indicating if the perspective is the active window or not.
        /// </summary>
        public bool IsActive
        {
            get { return this.active; }
        }

        /// <summary>
        /// Gets or sets a boolean value indicating if the perspective is the active window or not.
        /// </summary>
        /// <value>
        /// <c>True</c> if the perspective is active, otherwise <c>false</c>.
        /// </value>
        bool IPerspective.IsActive
        {
            // The setter is reachable only through IPerspective, so the host switching
            // perspectives is the one that flips the active state; the public property stays
            // read-only.
            get { return this.active; }
            set
            {
                this.active = value;
                OnPropertyChanged("IsActive");
            }
        }

        /// <summary>
        /// Gets or sets a boolean value indicating if the perspective is enabled or not.
        /// </summary>
        /// <value>
        /// <c>True</c> if the perspective is enabled, otherwise <c>false</c>.
        /// </value>
        public bool IsEnabled
        {
            get { return this.enabled; }
            set
            {
                this.enabled = value;
                OnPropertyChanged("IsEnabled");
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Perspective"/> class.
        /// </summary>
        /// <param name="name">Localized name of the perspective.</param>
        /// <param name="iconBrush">The file-based resource to be used as the perspective's icon.</param>
        /// <param name="workItem">Work item responsible for the controller.</param>
        public Perspective(ILocalizedData name, string iconBrush, WorkItem workItem)
            : this(workItem)
        {
            Requires.NotNull(name, nameof(name));
            Requires.NotNullOrEmpty(iconBrush, nameof(iconBrush));

            this.name = name;
            this.iconBrush = iconBrush;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Perspective"/> class.
        /// </summary>
        /// <param name="name">Localized name of the perspective.</param>
        /// <param name="workItem">Work item responsible for the controller.</param>
        /// <remarks>
        /// To create a perspective it is recommended to use CreateChild&lt;TController&gt;()
        /// from the shell work item. This way the perspective and its inner work item will
        /// remain in sync.
        /// </remarks>
        protected Perspective(ILocalizedData name, WorkItem workItem)
            : this(workItem)
        {
            Requires.NotNull(name, nameof(name));

            this.name = name;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Perspective"/> class.
        /// </summary>
        /// <param name="iconBrush">The file-based resource to be used as the perspective's icon.</param>
        /// <param name="workItem">Work item responsible for the controller.</param>
        /// <remarks>
        /// To create a perspective it is recommended to use CreateChild&lt;TController&gt;()
        /// from the shell work item. This way the perspective and its inner work item will
        /// remain in sync.
        /// </remarks>
        protected Perspective(string iconBrush, WorkItem workItem)
            : this(workItem)
        {
            Requires.NotNullOrEmpty(iconBrush, nameof(iconBrush));

            this.iconBrush = iconBrush;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Perspective"/> class.
        /// </summary>
        /// <param name="workItem">Work item responsible for the controller.</param>
        protected Perspective(WorkItem workItem)
            : base(workItem)
        {
            // Every constructor chains here, so both services are resolved before Configure or
            // Start can use them.
            this.extensibilityManager = workItem.GetInstance<IExtensibilityManager>();
            this.workspaceDocumentService = workItem.GetInstance<IWorkspaceDocumentService>();
        }

        /// <summary>
        /// Registers references to services and wires event handlers that
        /// don't eventually disable perspectives directly on the work item.
        /// </summary>
        /// <remarks>Override this method to wire events or registering services
        /// when the perspective is created.</remarks>
        protected override void Configure()
        {
            base.Configure();

            // The aggregate catalog is registered once; menu-item catalogs added to it later are
            // picked up through this single registration.
            lock (catalog)
            {
                extensibilityManager.Register(catalog);
            }
        }

        /// <summary>
        /// Registers views on services and wires event handlers that eventually
        /// disable perspectives directly on the work item.
        /// </summary>
        /// <remarks>Override this method to wire events on registered services and views</remarks>
        protected override void Start()
        {
            base.Start();

            // Focus changes in the workspace are tracked from here on, so activation can later
            // restore the screen the user last worked in.
            workspaceDocumentService.ActiveContentChanged += OnActiveContentChanged;
        }

        private void OnActiveContentChanged(object sender, EventArgs e)
        {
            // Content that is null or belongs to another perspective is ignored; only a matching
            // screen gets its timestamp.
            ViewModel active = workspaceDocumentService.GetActiveContent();
            if (active != null)
            {
                lock (screens)
                {
                    for (int i = 0; i < screens.Count; i++)
                    {
                        if (screens[i].Item1 == active)
                        {
                            screens[i].Item4.LastActive = DateTime.Now;
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// No screen is touched here. The work is queued on the cancel and accept lists, so nothing
        /// changes while Inactivating handlers can still set e.Cancel.
        /// </summary>
        void IPerspective.OnInactivating(CancelEventArgs e, List<Action> cancel, List<Action> accept)
        {
            cancel.Add(OnInactivateDiscarded);
            accept.Add(OnInactivateCompleted);
            OnInactivating(e);
        }

        protected virtual void OnInactivateDiscarded()
        {
            // do nothing.
        }

        protected virtual void OnInactivateCompleted()
        {
            lock (screens)
            {
                // The handler is detached while screens are hidden, so active-content changes
                // raised by these removals do not stamp LastActive on screens being hidden. It is
                // reattached afterwards.
                workspaceDocumentService.ActiveContentChanged -= OnActiveContentChanged;
                for (int i = 0; i < screens.Count; i++)
                {
                    ViewModel screen = screens[i].Item1;
                    ViewMenuItem item = screens[i].Item2;
                    // This records whether the screen was shown when the perspective was left,
                    // which decides whether activation brings it back.
                    screens[i].Item4.IsContained = PresentationConductor.Contains("Main", screen);

                    IPerspectiveViewModel perspective = screen as IPerspectiveViewModel;
                    if (perspective != null && perspective.IsPinned)
                    {
                        // Removing before adding keeps exactly one subscription, even when the
                        // screen was already being watched from AddScreen.
                        perspective.PropertyChanged -= OnPerspectivePropertyChanged;
                        perspective.PropertyChanged += OnPerspectivePropertyChanged;
                        if (item != null)
                        {
                            // Pinned screens stay visible in every perspective, so their menu
                            // entry stays usable.
                            item.IsEnabled = true;
                        }
                    }
                    else
                    {
                        // Only screens that were actually shown are removed.
                        if (screens[i].Item4.IsContained)
                        {
                            PresentationConductor.RemoveViewModel("Main", screen);
                        }

                        if (item != null)
                        {
                            item.IsEnabled = false;
                        }
                    }
                }

                workspaceDocumentService.ActiveContentChanged += OnActiveContentChanged;
            }

            OnInactivated(EventArgs.Empty);
        }

        /// <summary>
        /// This is attached only to pinned screens, and it matters only while the perspective is
        /// inactive. Unpinning a screen then hides it, as OnInactivateCompleted would have done.
        /// </summary>
        private void OnPerspectivePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == IsPinned)
            {
                IPerspectiveViewModel perspective = sender as IPerspectiveViewModel;
                if (perspective.IsPinned)
                {
                    // Pinning while active needs no watching, because the next inactivation
                    // re-attaches the handler for pinned screens.
                    if (this.IsActive)
                    {
                        perspective.PropertyChanged -= OnPerspectivePropertyChanged;
                    }
                }
                else
                {
                    perspective.PropertyChanged -= OnPerspectivePropertyChanged;
                    // While active, an unpinned screen stays shown; it is hidden at the next
                    // inactivation.
                    if (this.IsActive)
                    {
                        return;
                    }

                    ViewModel screen = sender as ViewModel;

                    // validation should be done in the inactivate, just making sure.
                    if (screen != null && PresentationConductor.Contains("Main", screen))
                    {
                        PresentationConductor.RemoveViewModel("Main", screen);
                        lock (screens)
                        {
                            for (int i = 0; i < screens.Count; i++)
                            {
                                if (screens[i].Item1 == screen)
                                {
                                    // Marked as contained so the next activation shows this screen
                                    // again.
                                    screens[i].Item4.IsContained = true;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Raises the <see cref="Inactivating"/> event.
        /// </summary>
        /// <param name="e">The data associated with this event.</param>
        protected virtual void OnInactivating(CancelEventArgs e)
        {
            Event.Raise(Inactivating, this, e);
        }

        /// <summary>
        /// Raises the <see cref="Inactivated"/> event.
        /// </summary>
        /// <param name="e">The data associated with this event.</param>
        protected virtual void OnInactivated(EventArgs e)
        {
            Event.Raise(Inactivated, this, e);
        }

        void IPerspective.OnActivating(CancelEventArgs e, List<Action> cancel, List<Action> accept)
        {
            cancel.Add(OnActivateDiscarded);
            accept.Add(OnActivateCompleted);
            OnActivating(e);
        }

        protected virtual void OnActivateDiscarded()
        {
            // do nothing.
        }

        /// <summary>
        /// This re-adds every screen that was shown when the perspective was left, enables all menu
        /// entries, and refocuses the screen with the latest LastActive.
        /// </summary>
        protected virtual void OnActivateCompleted()
        {
            lock (screens)
            {
                workspaceDocumentService.ActiveContentChanged -= OnActiveContentChanged;
                Tuple<ViewModel, ViewMenuItem, ExtensionCatalog, Settings> target = null;
                for (int i = 0; i < screens.Count; i++)
                {
                    var screen = screens[i].Item1;
                    var item = screens[i].Item2;

                    if (screens[i].Item4.IsContained)
                    {
                        // Pinned screens are still in the conductor, and EnsureScreenAdded leaves
                        // them alone.
                        this.EnsureScreenAdded(screen);

                        // The first contained screen is the starting candidate. The strict
                        // comparison keeps the earliest one in list order when timestamps tie.
                        target = target ?? screens[i];

                        if (screens[i].Item4.LastActive > target.Item4.LastActive)
                        {
                            target = screens[i];
                        }
                    }

                    if (item != null)
                    {
                        item.IsEnabled = true;
                    }
                }

                // DateTime.MinValue means no contained screen was ever focused. For example, three
                // screens added and never selected leave focus wherever the conductor put it.
                if (target != null && target.Item4.LastActive > DateTime.MinValue)
                {
                    PresentationConductor.Activate("Main", target.Item1);
                }

                workspaceDocumentService.ActiveContentChanged += OnActiveContentChanged;
            }

            OnActivated(EventArgs.Empty);
        }

        /// <summary>
        /// Raises the <see cref="Activating"/> event.
        /// </summary>
        /// <param name="e">The data associated with this event.</param>
        protected virtual void OnActivating(CancelEventArgs e)
        {
            Event.Raise(Activating, this, e);
        }

        /// <summary>
        /// Raises the <see cref="Activated"/> event.
        /// </summary>
        /// <param name="e">The data associated with this event.</param>
        protected virtual void OnActivated(EventArgs e)
        {
            Event.Raise(Activated, this, e);
        }

        /// <summary>
        /// Adds a screen to the perspective with a <see cref="ViewModel"/> model.
        /// </summary>
        /// <param name="screenName">Name of the screen inside this perspective.</param>
        /// <param name="item"><see cref="ViewMenuItem"/> item associated with the new <see cref="ViewModel"/>.</param>
        /// <returns>New <see cref="ViewModel"/> screen associated with this perspective.</returns>
        protected ViewModel AddScreen(string screenName, ViewMenuItem item = null)
        {
            return AddScreen<IController, ViewModel>(screenName, item);
        }

        /// <summary>
        /// Adds a screen to the perspective with a <see cref="ViewModel"/> model.
        /// </summary>
        /// <typeparam name="TController">The type of the controller for the screen.</typeparam>
        /// <param name="screenName">Name of the screen inside this perspective.</param>
        /// <param name="item"><see cref="ViewMenuItem"/> item associated with the new <see cref="ViewModel"/>.</param>
        /// <returns>New <see cref="ViewModel"/> screen associated with this perspective.</returns>
        protected ViewModel AddScreen<TController>(string screenName, ViewMenuItem item = null)
        {
            return AddScreen<TController, ViewModel>(screenName, item);
        }

        /// <summary>
        /// Adds a screen to the perspective with a custom model.
        /// </summary>
        /// <typeparam name="TController">The type of the controller for the screen.</typeparam>
        /// <typeparam name="TViewModel">The type of the model for the screen.</typeparam>
        /// <param name="screenName">Name of the screen inside this perspective.</param>
        /// <param name="item"><see cref="ViewMenuItem"/> item associated with the new <see cref="ViewModel"/>.</param>
        /// <returns>New <typeparamref name="TViewModel"/> screen associated with this perspective.</returns>
        protected TViewModel AddScreen<TController, TViewModel>(string screenName, ViewMenuItem item = null)
            where TViewModel : ViewModel
        {
            var screen = CreateInstance<TController, TViewModel>(screenName);
            this.AddScreen(screen, item);

            return screen;
        }

        /// <summary>
        /// Adds a screen to the perspective using the specified screen.
        /// </summary>
        /// <param name="screen">Specified screen.</param>
        /// <param name="item"><see cref="ViewMenuItem"/> item associated with the new <see cref="ViewModel"/>.</param>
        protected void AddScreen(ViewModel screen, ViewMenuItem item = null)
        {
            Requires.NotNull(screen, nameof(screen));
            // While active, every new screen is shown at once. While inactive, only pinned screens
            // are shown, and they are watched in case they are unpinned.
            if (IsActive)
            {
                this.EnsureScreenAdded(screen);
            }
            else
            {
                IPerspectiveViewModel perspective = screen as IPerspectiveViewModel;
                if (perspective != null && perspective.IsPinned)
                {
                    perspective.PropertyChanged -= OnPerspectivePropertyChanged;
                    perspective.PropertyChanged += OnPerspectivePropertyChanged;
                    this.EnsureScreenAdded(screen);
                }
            }

            lock (screens)
            {
                // A screen already tracked is not added twice; the menu item passed on a repeated
                // add is ignored.
                for (int i = screens.Count - 1; i >= 0; i--)
                {
                    if (screens[i].Item1 == screen)
                    {
                        return;
                    }
                }

                ExtensionCatalog itemCatalog = null;

                if (item != null)
                {
                    // The menu entry starts enabled only if the screen is currently shown. For
                    // example, an unpinned screen added to an inactive perspective starts
                    // disabled.
                    item.IsEnabled = PresentationConductor.Contains("Main", screen);
                    // The menu item is wrapped in its own catalog under the views contract name.
                    // This lets RemoveScreen withdraw exactly this entry from the aggregate
                    // catalog.
                    itemCatalog = new ExtensionCatalog(new IExtensionDefinition[]
                    {
                        new ExtensionDefinition("http://vendor.example/workbench/shell/views", () => item)
                    });

                    this.Register(itemCatalog);
                }

                // The new Settings has IsContained set to true and LastActive set to MinValue. The
                // screen therefore appears on the next activation without being focused.
                screens.Add(Tuple.Create(screen, item, itemCatalog, new Settings()));
            }
        }

        /// <summary>
        /// This runs on the UI dispatcher, synchronously when called from another thread. The
        /// Contains check lets it be called repeatedly for the same screen.
        /// </summary>
        private void EnsureScreenAdded(ViewModel screen)
        {
            if (UIDispatcher.Current.CheckAccess())
            {
                if (PresentationConductor.Contains("Main", screen))
                {
                    return;
                }

                DependencyObject dependencyObject = screen.View as DependencyObject;
                if (dependencyObject != null)
                {
                    IDockMetadata metadata = Dock.GetMetadata(dependencyObject);
                    if (metadata != null)
                    {
                        // A layout that is not trackable is made trackable, with a fresh key per
                        // call and session-only tracking, before the conductor first shows the
                        // screen. A layout that is already trackable keeps its own key.
                        Layout layout = metadata.DefaultLayout as Layout;
                        if (layout != null && !layout.Trackable)
                        {
                            layout.Trackable = true;
                            layout.TrackKey = Guid.NewGuid().ToString();
                            layout.TrackOption = TrackOption.SessionOnly;
                        }
                    }
                }

                PresentationConductor.AddViewModel("Main", screen);
            }
            else
            {
                UIDispatcher.Current.Invoke(() => this.EnsureScreenAdded(screen));
            }
        }

        /// <summary>
        /// Catalog changes are made on the UI dispatcher. Invoke blocks until the change is
        /// applied, so the entry exists when AddScreen returns.
        /// </summary>
        private void Register(ExtensionCatalog extension)
        {
            if (UIDispatcher.Current.CheckAccess())
            {
                lock (catalog)
                {
                    catalog.Catalogs.Add(extension);
                }
            }
            else
            {
                UIDispatcher.Current.Invoke(() => this.Register(extension));
            }
        }

        /// <summary>
        /// This uses the same dispatcher rule as Register; the entry is gone when RemoveScreen
        /// returns.
        /// </summary>
        private void Unregister(ExtensionCatalog extension)
        {
            if (UIDispatcher.Current.CheckAccess())
            {
                lock (catalog)
                {
                    catalog.Catalogs.Remove(extension);
                }
            }
            else
            {
                UIDispatcher.Current.Invoke(() => this.Unregister(extension));
            }
        }

        /// <summary>
        /// Adds the specified screen to the specific region.
        /// </summary>
        /// <param name="regionName">Name of the region.</param>
        /// <param name="screen">Screen to add.</param>
        /// <exception cref="ArgumentException">When <paramref name="regionName"/> specifies an invalid region.</exception>
        protected override void AddScreen(string regionName, ViewModel screen)
        {
            // This perspective manages only the "Main" region; screens routed through the base
            // controller land in the tracked list.
            if (regionName == "Main")
            {
                AddScreen(screen, null);
            }
            else
            {
                throw ExceptionBuilder.ArgumentNotValid(nameof(regionName), Messages.RegionNotSupported, "Main");
            }
        }

        /// <summary>
        /// Removes the specified screen from the perspective.
        /// </summary>
        /// <param name="screen">The screen.</param>
        protected void RemoveScreen(ViewModel screen)
        {
            this.RemoveScreen("Main", screen);
        }

        /// <summary>
        /// Removes the specified screen from the perspective.
        /// </summary>
        /// <param name="regionName">Name of the region.</param>
        /// <param name="screen">The screen.</param>
        protected override void RemoveScreen(string regionName, ViewModel screen)
        {
            Requires.NotNull(screen, nameof(screen));
            if (regionName == "Main")
            {
                // If we are removing the screen, we must remove it from presentation conductor.
                if (PresentationConductor.Contains("Main", screen))
                {
                    PresentationConductor.RemoveViewModel("Main", screen);
                }

                // Forget the screen and unregister its menu item.
                lock (this.screens)
                {
                    for (int i = this.screens.Count - 1; i >= 0; i--)
                    {
                        if (screens[i].Item1 == screen)
                        {
                            ExtensionCatalog itemCatalog = screens[i].Item3;
                            if (itemCatalog != null)
                            {
                                this.Unregister(itemCatalog);
                            }

                            screens.RemoveAt(i);
                            break;
                        }
                    }
                }
            }
            else
            {
                throw ExceptionBuilder.ArgumentNotValid(nameof(regionName), Messages.RegionNotSupported, "Main");
            }
        }

        /// <summary>
        /// Gets the screen associated with the specified screen.
        /// </summary>
        /// <param name="item">Menu item associated with the screen.</param>
        /// <returns>The associated screen.</returns>
        protected override ViewModel GetScreen(ViewMenuItem item)
        {
            // A null item, or an item not registered through AddScreen, ends in the exception
            // below.
            if (item != null)
            {
                lock (screens)
                {
                    foreach (var pair in screens)
                    {
                        if (pair.Item2 == item)
                        {
                            return pair.Item1;
                        }
                    }
                }
            }

            throw ExceptionBuilder.NotImplemented();
        }

        /// <summary>
        /// Raises the <see cref="PropertyChanged"/> event.
        /// </summary>
        /// <param name="e">The data associated with this event.</param>
        protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            Event.Raise(PropertyChanged, this, e);
        }

        /// <summary>
        /// Raises the specified property changed event.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="dependantProperties">Additional properties raised.</param>
        protected void OnPropertyChanged(string propertyName, params string[] dependantProperties)
        {
            PropertyChange.RaiseChange(OnPropertyChanged, propertyName, dependantProperties);
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="disposing">
        /// <c>True</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.
        /// </param>
        protected override void Dispose(bool disposing)
    {
            if (disposing)
            {
                // The handler is detached first, so removing screens below cannot write into the
                // list being cleared.
                workspaceDocumentService.ActiveContentChanged -= this.OnActiveContentChanged;
                lock (screens)
                {
                    foreach (var pair in screens)
                    {
                        var screen = pair.Item1;
                        if (PresentationConductor.Contains("Main", screen))
                        {
                            PresentationConductor.RemoveViewModel("Main", screen);
                        }

                        // Each screen is taken out of the conductor before it is disposed. The
                        // perspective owns the screens added to it.
                        Disposable.Dispose(screen);
                    }

                    screens.Clear();
                }

                lock (catalog)
                {
                    // The aggregate is withdrawn from the extensibility manager before its
                    // children are cleared and it is disposed, so all screen menu entries
                    // disappear together.
                    extensibilityManager.Unregister(catalog);
                    catalog.Catalogs.Clear();
                    catalog.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Holds the state of a screen within the perspective.
        /// </summary>
        /// <remarks>
        /// Tracks when the screen was last active and whether it was shown in the shell (main window).
        /// </remarks>
        private class Settings
        {
            /// <summary>
            /// The defaults mean "shown but never focused". OnActivateCompleted relies on MinValue
            /// to skip refocusing, and on IsContained being true to show new screens.
            /// </summary>
            internal Settings()
            {
                this.LastActive = DateTime.MinValue;
                this.IsContained = true;
            }

            internal DateTime LastActive { get; set; }

            internal bool IsContained { get; set; }
        }
    }
}
