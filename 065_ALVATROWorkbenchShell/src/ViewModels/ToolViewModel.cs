/*
 * Hosts one tool window and also serves as its region manager: each region call checks for
 * disposal and then forwards to the injected manager. The "Main" region's view collection drives
 * HasContent and the Empty event. Setup registers the object with the work item's presentation
 * conductor and adds the Closing and Closed commands. When View is first set to a ToolView, routed
 * command models resolved from the work item are added under generated keys, and selecting the
 * view refreshes command state. The Closed command raises its event and then disposes, which tears
 * everything down once.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using System.Collections.Specialized;
using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.Presentation;
using ALVATRO.ToolPattern.Presentation.Commands;
using ALVATRO.ToolPattern.Presentation.Shell;
using ALVATRO.ToolPattern.Presentation.UIComposition;
using ALVATRO.ToolPattern.Presentation.ViewModels;
using ALVATRO.ToolPattern.Unity;
using ALVATRO.ToolPattern.WorkItems;
using ALVATRO.Workbench.Shell.Views;
using Prism.Regions;
using CommonServiceLocator;
using ALVATRO.ToolPattern.Presentation.Shell.Extensibility;
using System.Windows.Controls;

namespace ALVATRO.Workbench.Shell.ViewModels
{
    public class ToolViewModel : ViewModel<ApplicationController>, IViewPort, IRegionManager, IDisposable
    {
        private const string ViewProperty = "View";
        private readonly IViewPortMetadata metadata;
        private readonly IRegionManager manager;
        private readonly WorkItem workItem;
        private readonly IViewsCollection views;
        private readonly IPresentationConductor conductor;
        /// <summary>
        /// Maps each model added through AddCommand to its generated key in Commands, so
        /// RemoveCommand can find and remove it; models added when the View is hooked up are not
        /// recorded here.
        /// </summary>
        private readonly Dictionary<IRoutedCommandModel, string> mappings;
        /// <summary>
        /// Set to null by Dispose, so the Workspace property returns null afterwards.
        /// </summary>
        private IWorkspaceDocumentService workspace;
        /// <summary>
        /// 0 while live and 1 after Dispose; it is written only through Interlocked and read with
        /// VolatileRead, so the disposed check holds across threads.
        /// </summary>
        private int disposed;

        #region Constructors

        /// <summary>
        /// The controller is not null-checked here. The "Main" region must already exist in the
        /// manager, or the indexer lookup fails. All fields are assigned before Initialize, and
        /// InitializeComponent reads conductor and views.
        /// </summary>
        public ToolViewModel(IViewPortMetadata metadata, IRegionManager manager, IWorkspaceDocumentService workspace, WorkItem workItem, ApplicationController controller) : base(controller)
        {
            Requires.NotNull(metadata, "metadata");
            Requires.NotNull(manager, "manager");
            Requires.NotNull(workspace, "workspace");
            Requires.NotNull(workItem, "workItem");

            this.metadata = metadata;
            this.manager = manager;
            this.workspace = workspace;
            this.workItem = workItem;
            this.views = manager.Regions["Main"].Views;
            this.conductor = workItem.GetInstance<IPresentationConductor>();
            this.mappings = new Dictionary<IRoutedCommandModel, string>();

            this.Initialize();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Registers this object with the conductor (Dispose unregisters it) and tracks changes to
        /// the Main region's views. It adds the Closing and Closed commands and waits for View to
        /// be assigned.
        /// </summary>
        protected override void InitializeComponent()
        {
            conductor.AddRegionManager(this);
            this.views.CollectionChanged += this.OnViewsCollectionChanged;
            this.Commands.Add("Closing", CommandModelFactory.Create<CancelEventArgs>(this.OnClosingExecuted));
            this.Commands.Add("Closed", CommandModelFactory.Create<EventArgs>(this.OnClosedExecuted));
            this.PropertyChanged += OnPropertyChangedPrivate;
        }

        /// <summary>
        /// Stays subscribed until View is set to a ToolView, then unsubscribes itself so the
        /// selection handler and routed commands are attached only once; a View of another type
        /// leaves the handler waiting for the next change.
        /// </summary>
        private void OnPropertyChangedPrivate(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == ViewProperty)
            {
                ToolView toolView = this.View as ToolView;
                if (toolView != null)
                {
                    toolView.Selected += this.OnViewSelected;

                    // The workspace service attached to the view's region manager is cast to
                    // ITabbedWorkspaceService and supplied through With while resolving every
                    // IRoutedCommandModel; a non-null service of another type makes the cast
                    // throw.
                    IWorkspaceDocumentService service = Attached<IWorkspaceDocumentService>.GetValue(toolView.manager);
                    foreach (IRoutedCommandModel model in this.workItem.With((ITabbedWorkspaceService)service).GetAllInstances<IRoutedCommandModel>())
                    {
                        // These keys are not put in mappings, so RemoveCommand ignores these
                        // models.
                        this.Commands.Add(this.GenerateCommand(), model);
                    }
                    this.PropertyChanged -= OnPropertyChangedPrivate;
                }
            }
        }

        /// <summary>
        /// Returns a GUID string not yet used as a key in Commands; the loop retries on a
        /// collision, so Commands.Add never fails on a duplicate key.
        /// </summary>
        private string GenerateCommand()
        {
            string key;
            do
            {
                key = Guid.NewGuid().ToString();
            }
            while (Commands.ContainsKey(key));

            return key;
        }

        /// <summary>
        /// Non-routed commands, such as Closing and Closed, raise CanExecuteChanged directly;
        /// routed ones are refreshed by WPF's requery, which InvalidateRequerySuggested triggers.
        /// </summary>
        private void OnViewSelected(object sender, EventArgs e)
        {
            foreach (ICommandModel commandModel in Commands.Values)
            {
                if (commandModel as IRoutedCommandModel == null)
                {
                    commandModel.RaiseCanExecuteChanged();
                }
            }
            CommandManager.InvalidateRequerySuggested();
        }

        /// <summary>
        /// Any add, remove or reset in the Main region re-announces HasContent. Empty is raised
        /// only when no views remain, for example after the second of two views is removed.
        /// </summary>
        private void OnViewsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            this.OnPropertyChanged("HasContent");

            if (!this.views.Any())
            {
                Event.Raise(this.Empty, this);
            }
        }
        #endregion

        #region IRegionManager

        public IRegionManager CreateRegionManager()
        {
            CheckDisposed();
            return manager.CreateRegionManager();
        }

        #endregion

        #region IViewPort

        /// <summary>
        /// A command invoked without a parameter still raises Closing with a new CancelEventArgs,
        /// so handlers never receive null.
        /// </summary>
        private void OnClosingExecuted(object sender, ExecutedEventArgs<CancelEventArgs> e)
        {
            Event.Raise(this.Closing, this, e.Parameter ?? new CancelEventArgs());
        }

        /// <summary>
        /// Closed is raised before Dispose, so handlers still see the view model in its live state.
        /// </summary>
        private void OnClosedExecuted(object sender, ExecutedEventArgs<EventArgs> e)
        {
            Event.Raise(this.Closed, this, e.Parameter ?? EventArgs.Empty);
            this.Dispose();
        }

        /// <summary>
        /// When called off the UI thread, it re-invokes itself synchronously through the
        /// dispatcher. It acts only if the view is a ToolView that is not already active and is
        /// hosted in a WindowView.
        /// </summary>
        public void Activate()
        {
            Dispatcher dispatcher = UIDispatcher.Current;
            if (dispatcher.CheckAccess())
            {
                ToolView toolView = this.View as ToolView;
                if (toolView != null && !toolView.IsActive())
                {
                    WindowView windowView = toolView.WindowView();
                    if (windowView != null)
                    {
                        windowView.Activate(toolView);
                    }
                }
            }
            else
            {
                dispatcher.Invoke(this.Activate);
            }
        }

        /// <summary>
        /// Marshals synchronously to the UI thread, so Commands and mappings are changed only
        /// there.
        /// </summary>
        public void AddCommand(IRoutedCommandModel commandModel)
        {
            Requires.NotNull(commandModel, "commandModel");

            Dispatcher dispatcher = UIDispatcher.Current;
            if (dispatcher.CheckAccess())
            {
                this.AddCommandCore(commandModel);
            }
            else
            {
                dispatcher.Invoke(new Action<IRoutedCommandModel>(this.AddCommandCore), commandModel);
            }
        }

        /// <summary>
        /// If the same model is added twice, mappings.Add throws before Commands is touched, so the
        /// two collections stay in step.
        /// </summary>
        private void AddCommandCore(IRoutedCommandModel commandModel)
        {
            string key = this.GenerateCommand();
            this.mappings.Add(commandModel, key);
            this.Commands.Add(key, commandModel);
        }

        public void RemoveCommand(IRoutedCommandModel commandModel)
        {
            Requires.NotNull(commandModel, "commandModel");

            Dispatcher dispatcher = UIDispatcher.Current;
            if (dispatcher.CheckAccess())
            {
                this.RemoveCommandCore(commandModel);
            }
            else
            {
                dispatcher.Invoke(new Action<IRoutedCommandModel>(this.RemoveCommandCore), commandModel);
            }
        }

        /// <summary>
        /// Models that are not in mappings are ignored; otherwise the entry is removed from both
        /// Commands and mappings.
        /// </summary>
        private void RemoveCommandCore(IRoutedCommandModel commandModel)
        {
            string key;
            if (this.mappings.TryGetValue(commandModel, out key))
            {
                this.Commands.Remove(key);
                this.mappings.Remove(commandModel);
            }
        }
        #endregion

        #region IDisposable

        /// <summary>
        /// Throws once Dispose has set the flag to 1; every IRegionManager method here calls it
        /// before forwarding to the manager.
        /// </summary>
        private void CheckDisposed()
        {
            if (Thread.VolatileRead(ref this.disposed) == 1)
            {
                throw ExceptionBuilder.ObjectDisposed(this);
            }
        }

        #endregion

        #region IRegionManger Members

        public IRegionManager AddToRegion(string regionName, object view)
        {
            this.CheckDisposed();
            return this.manager.AddToRegion(regionName, view);
        }

        public IRegionManager RegisterViewWithRegion(string regionName, Type viewType)
        {
            this.CheckDisposed();
            return this.manager.RegisterViewWithRegion(regionName, viewType);
        }

        public IRegionManager RegisterViewWithRegion(string regionName, Func<object> getContentDelegate)
        {
            this.CheckDisposed();
            return this.manager.RegisterViewWithRegion(regionName, getContentDelegate);
        }

        public void RequestNavigate(string regionName, Uri source, Action<NavigationResult> navigationCallback)
        {
            this.CheckDisposed();
            this.manager.RequestNavigate(regionName, source, navigationCallback);
        }

        public void RequestNavigate(string regionName, Uri source)
        {
            this.CheckDisposed();
            this.manager.RequestNavigate(regionName, source);
        }

        public void RequestNavigate(string regionName, string source, Action<NavigationResult> navigationCallback)
        {
            this.CheckDisposed();
            this.manager.RequestNavigate(regionName, source, navigationCallback);
        }

        public void RequestNavigate(string regionName, string source)
        {
            this.CheckDisposed();
            this.manager.RequestNavigate(regionName, source);
        }

        public void RequestNavigate(string regionName, Uri target, Action<NavigationResult> navigationCallback, NavigationParameters navigationParameters)
        {
            this.CheckDisposed();
            this.manager.RequestNavigate(regionName, target, navigationCallback, navigationParameters);
        }

        public void RequestNavigate(string regionName, string target, Action<NavigationResult> navigationCallback, NavigationParameters navigationParameters)
        {
            this.CheckDisposed();
            this.manager.RequestNavigate(regionName, target, navigationCallback, navigationParameters);
        }

        public void RequestNavigate(string regionName, Uri target, NavigationParameters navigationParameters)
        {
            this.CheckDisposed();
            this.manager.RequestNavigate(regionName, target, navigationParameters);
        }

        public void RequestNavigate(string regionName, string target, NavigationParameters navigationParameters)
        {
            this.CheckDisposed();
            this.manager.RequestNavigate(regionName, target, navigationParameters);
        }

        #endregion

        #region Properties

        public IViewPortMetadata Metadata
        {
            get { return this.metadata; }
        }

        public IRegionCollection Regions
        {
            get { return this.manager.Regions; }
        }

        /// <summary>
        /// Recomputed from the Main region's views on each read; OnViewsCollectionChanged raises
        /// the change notification.
        /// </summary>
        public bool HasContent
        {
            get { return this.views.Any(); }
        }

        internal WorkItem WorkItem
        {
            get { return this.workItem; }
        }

        internal IWorkspaceDocumentService Workspace
        {
            get { return this.workspace; }
        }
        #endregion

        #region Events

        /// <summary>
        /// Closing and Closed are raised by the matching commands; Empty is raised when the Main
        /// region loses its last view.
        /// </summary>
        public event CancelEventHandler Closing;
        public event EventHandler Closed;
        public event EventHandler Empty;

        #endregion

        #region IDisposable Members
        /// <summary>
        /// Because of CompareExchange, only the first call runs the teardown; later or concurrent
        /// calls do nothing. The teardown disposes every behavior of the Main region, detaches and
        /// disposes the ToolView, unregisters from the conductor and the controller, and drops the
        /// workspace reference.
        /// </summary>
        public void Dispose()
        {
            if (Interlocked.CompareExchange(ref this.disposed, 1, 0) == 0)
            {
                foreach (var pair in this.manager.Regions["Main"].Behaviors)
                {
                    Disposable.Dispose(pair.Value);
                }

                ToolView toolView = this.View as ToolView;
                if (toolView != null)
                {
                    toolView.Selected -= this.OnViewSelected;
                    toolView.Dispose();
                }

                this.conductor.RemoveRegionManager(this);
                this.Controller.Remove(this);

                this.workspace = null;
            }
        }
        #endregion
    }
}
