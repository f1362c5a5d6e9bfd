/*
 * Acts as the application shell: construction creates and runs a root WorkItem whose configurator
 * registers this controller under its shell and controller interfaces, and Execute then shows the
 * main window and raises Started. Each tool view port is built for one WorkItem, paired with its
 * own region manager and workspace, and kept in the tools collection, which also answers workspace
 * lookups. Execute, Remove and a non-OneTool OpenViewPort hop onto the dispatcher thread before
 * touching windows or the collection. Closing is raised first, and only when no handler cancels
 * does the shell raise Exiting and stop modules.
 */
using Microsoft.Practices.Unity;
using Prism.Regions;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;

using ALVATRO.Framework.Modularity;
using ALVATRO.Framework.Presentation.Docking;
using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.Configuration;
using ALVATRO.ToolPattern.Controllers;
using ALVATRO.ToolPattern.Presentation.Shell;
using ALVATRO.ToolPattern.Presentation.UIComposition;
using ALVATRO.ToolPattern.Presentation.ViewModels;
using ALVATRO.ToolPattern.Unity;
using ALVATRO.ToolPattern.WorkItems;
using ALVATRO.Workbench.Shell.ViewModels;
using ALVATRO.Workbench.Shell.Views;

namespace ALVATRO.Workbench.Shell
{
	public class ApplicationController :
		DependencyObject, IShell, IShellService, IWorkItemController
	{
		#region Fields

		private readonly IUnityContainer container;
		private readonly Application application;

		/// <summary>
		/// Backing field for the explicitly implemented IShell.Started, kept apart from the public
		/// Started event; OnStarted raises both, so subscribers reach it through either the
		/// interface or the class.
		/// </summary>
		private EventHandler started;

		private WorkItem workItem;
		private WindowViewModel window;
		private DisplayMode currentMode;
		private readonly ObservableCollection<ToolViewModel> tools =
			new ObservableCollection<ToolViewModel>();

		#endregion

		#region Properties

		internal ObservableCollection<ToolViewModel> Tools
		{
			get { return tools; }
		}
		public WorkItem WorkItem
		{
			get { return workItem; }
		}
		public Window Root
		{
			get { return (window != null) ? window.View as Window : null; }
		}

		public DisplayMode CurrentMode
		{
			get { return currentMode; }
			// Raises CurrentModeChanged on every assignment, even when the new mode equals the old
			// one.
			internal set
			{
				currentMode = value;
				OnCurrentModeChanged();
			}
		}

		#endregion

		#region Events

		event EventHandler IShell.Started
		{
			add { this.started += value; }
			remove { this.started -= value; }
		}

		public event EventHandler Started;
		public event EventHandler<CancelEventArgs> Closing;
		public event EventHandler Closed;
		public event EventHandler CurrentModeChanged;

		public event EventHandler Exiting;

		#endregion

		#region Constructor

		private ApplicationController(IUnityContainer container, Application application)
		{
			Requires.NotNull(container, "container");
			Requires.NotNull(application, "application");

			this.container = container;
			this.application = application;

			// Runs during construction, so the root WorkItem already exists by the time any caller
			// can reach Execute.
			Initialize();
		}

		public ApplicationController(IUnityContainer container)
			: this(container, Application.Current)
		{ }

		#endregion

		#region Methods

		private void Initialize()
		{
			var workItem = WorkItem.CreateRoot(container
				, Environment.CurrentDirectory
				, new Configurator(this));

			workItem.Run();

			// Assigned only after Run returns; if creation or Run throws, the field stays null and
			// Execute returns without doing anything.
			this.workItem = workItem;

			// In OneTool mode the single view port is built here, directly and without
			// dispatching, and registered as a container instance so every later OpenViewPort call
			// resolves this same object.
			if (AppSettings.Current.Workbench.OneTool)
			{
				var portMetadata = workItem.GetService<IViewPortMetadata>();
				var viewPort = OpenViewPortCore(portMetadata, workItem);

				container.RegisterInstance(viewPort);
				container.RegisterRemapping<IRegionManager, IViewPort>();
				container.Resolve<IPresentationConductor>().AddRegionManager(viewPort);
			}
		}

		public void Execute()
		{
			if (workItem == null)
				return;

			// ExecuteCore runs on the dispatcher thread, while OnStarted is then raised on the
			// calling thread once the window is shown.
			DispatchAction(ExecuteCore);
			OnStarted();
		}
		private void ExecuteCore()
		{
			// A second Execute finds the window already set and throws AlreadyRunning.
			if (window == null)
			{
				window = workItem.GetInstance<WindowViewModel>();

				var view = window.View as Window;
				if (view != null)
				{
					application.MainWindow = view;
					view.Show();

					// Only Minimized and Maximized change the state; any other startup style
					// leaves the window as Show displayed it.
					switch (StartupInfo.WindowStyle)
					{
						case System.Diagnostics.ProcessWindowStyle.Minimized:
							SystemCommands.MinimizeWindow(view);
							break;
						case System.Diagnostics.ProcessWindowStyle.Maximized:
							SystemCommands.MaximizeWindow(view);
							break;
					}
				}
			}
			else
			{
				throw ExceptionBuilder.InvalidOperation(Messages.AlreadyRunning);
			}
		}

		public IViewPort OpenViewPort(IViewPortMetadata metadata, WorkItem workItem)
		{
			Requires.NotNull(metadata, "metadata");
			Requires.NotNull(workItem, "workItem");

			// Past the null checks, metadata and workItem are ignored here; the instance
			// registered during Initialize is returned.
			if (AppSettings.Current.Workbench.OneTool)
				return container.Resolve<IViewPort>();

			return DispatchFunc<IViewPortMetadata, WorkItem, IViewPort>(OpenViewPortCore
				, metadata, workItem);
		}
		private IViewPort OpenViewPortCore(IViewPortMetadata metadata, WorkItem workItem)
		{
			// Allows one view port per WorkItem, matched by reference identity.
			if (FindTool(workItem) != null)
			{
				throw ExceptionBuilder.ArgumentNotValid("workItem", Messages.OpenViewPort);
			}

			// The factory looks the workspace up lazily through the tools collection, so it yields
			// null until the view model is added below.
			workItem.Container.RegisterType<IWorkspaceDocumentService>(() => FindWorkspace(workItem));

			var regionManager = new RegionManager();
			var workspace = workItem.GetInstance<WorkspaceDocumentService>();

			var view = new ToolView(regionManager, metadata.Id
				, workspace
				, workItem);
			var viewModel = new ToolViewModel(metadata, regionManager, workspace, workItem, this);
			viewModel.View = view;

			tools.Add(viewModel);

			return viewModel;
		}

		private ToolViewModel FindTool(WorkItem workItem)
		{
			return tools.FirstOrDefault(t => ReferenceEquals(t.WorkItem, workItem));
		}
		private IWorkspaceDocumentService FindWorkspace(WorkItem workItem)
		{
			var model = FindTool(workItem);
			return (model != null) ? model.Workspace : null;
		}

		internal void Remove(ToolViewModel model)
		{
			Requires.NotNull(model, "model");
			DispatchAction(RemoveCore, model);
		}
		private void RemoveCore(ToolViewModel model)
		{
			tools.Remove(model);
		}

		protected virtual void OnStarted()
		{
			Event.Raise(started, this);
			Event.Raise(Started, this);
		}
		protected virtual void OnCurrentModeChanged()
		{
			Event.Raise(CurrentModeChanged, this);
		}

		internal void OnShellClosing(CancelEventArgs e)
		{
			Event.Raise(Closing, this, e);
			if (e.Cancel)
				return;

			Event.Raise(Exiting, this);
			workItem.GetService<IModuleManager>().StopModules();
		}
		internal void OnShellClosed(EventArgs e)
		{
			Event.Raise(Closed, this, e);
		}

		#region Helpers

		/// <summary>
		/// CheckAccess comes from DependencyObject: on the owning thread the delegate runs inline,
		/// otherwise Dispatcher.Invoke runs it synchronously there and blocks until it finishes.
		/// </summary>
		private void DispatchAction(Action action)
		{
			if (CheckAccess())
				action();
			else
				Dispatcher.Invoke(action);
		}
		private void DispatchAction<T>(Action<T> action, T arg)
		{
			if (CheckAccess())
				action(arg);
			else
				Dispatcher.Invoke(action, arg);
		}

		private TResult DispatchFunc<T1, T2, TResult>(Func<T1, T2, TResult> func
			, T1 arg1, T2 arg2)
		{
			// Dispatcher.Invoke returns object, so the result is cast back to TResult.
			if (CheckAccess())
				return func(arg1, arg2);
			else
				return (TResult)Dispatcher.Invoke(func, arg1, arg2);
		}
		#endregion

		#endregion

		#region IWorkItemController Members

		/// <summary>
		/// Always reports that the controller may be disposed; Dispose below does nothing.
		/// </summary>
		bool IWorkItemController.CanDispose()
		{
			return true;
		}

		#endregion

		#region IDisposable Members

		void IDisposable.Dispose()
		{ }
		#endregion

		#region Nested Types

		/// <summary>
		/// Registers the same controller instance under four types in the configured WorkItem's
		/// container, so resolving any of them returns this shell.
		/// </summary>
		private class Configurator : IWorkItemConfigurator
		{
			#region Fields

			private readonly ApplicationController controller;

			#endregion

			#region Constructors

			internal Configurator(ApplicationController controller)
			{
				this.controller = controller;
			}

			#endregion

			#region IConfigure Members

			public void Configure(WorkItem workItem)
			{
				Configure(workItem.Container);
			}
			#endregion

			#region Methods

			private void Configure(IUnityContainer container)
			{
				container.RegisterInstance<IWorkItemController>(controller);
				container.RegisterInstance<ApplicationController>(controller);
				container.RegisterInstance<IShell>(controller);
				container.RegisterInstance<IShellService>(controller);
			}
			#endregion
		}
		#endregion
	}
}
