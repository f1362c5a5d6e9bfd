namespace ALVATRO.Workbench.Shell.Views {
	using System;
	using System.ComponentModel;
	using System.Diagnostics.CodeAnalysis;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Data;
	using System.Windows.Input;

	using Prism.Regions;

	using ALVATRO.ToolPattern;
	using ALVATRO.ToolPattern.Presentation;
	using ALVATRO.ToolPattern.Presentation.Docking;
	using ALVATRO.ToolPattern.Presentation.Shell;

	using CommonServiceLocator;

	using Xceed.Wpf.AvalonDock;

	/// <summary>
	/// Provides a <see cref="ContentControl"/> which uses a docking layout manager and contains navigation, menu, and status
	/// interface elements.
	/// </summary>
	public partial class ToolView: ContentControl, IPane, IDisposable {
		/// <summary>
		/// Identifies the command invoked when closing this tool view instance.
		/// </summary>
		public static readonly RoutedCommand Close = new RoutedCommand("Close", typeof(ToolView));

		/// <summary>
		/// Identifies the attached WPF property <see cref="DependencyProperty"/> whose value specifies a
		/// <see cref="ItemsControl"/> containing the menu view of the <see cref="ToolView"/> instance.
		/// </summary>
		public static readonly DependencyProperty MenuProperty = DependencyProperty.RegisterAttached("Menu", typeof(ItemsControl), typeof(ToolView));

		/// <summary>
		/// Identifies the attached WPF property <see cref="DependencyProperty"/> whose value specifies a
		/// <see cref="ContentControl"/> containing the navigation view within the <see cref="ToolView"/> instance.
		/// </summary>
		public static readonly DependencyProperty NavigationProperty = DependencyProperty.RegisterAttached("Navigation", typeof(ContentControl), typeof(ToolView));

		/// <summary>
		/// Identifies the attached WPF property <see cref="DependencyProperty"/> whose value specifies a
		/// <see cref="ItemsControl"/> containing the status view of the <see cref="ToolView"/> instance.
		/// </summary>
		public static readonly DependencyProperty StatusProperty = DependencyProperty.RegisterAttached("Status", typeof(ItemsControl), typeof(ToolView));

		/// <summary>
		/// Identifies the WPF <see cref="DependencyProperty"/> whose value specifies the <see cref="PaneContainer"/> instance presenting this
		/// <see cref="ToolView"/> instance.
		/// </summary>
		public static readonly DependencyProperty ContainerProperty = DependencyProperty.Register("Container", typeof(PaneContainer), typeof(ToolView));

		/// <summary>
		/// Identifies the WPF <see cref="DependencyProperty"/> whose value specifies the UI content being displayed by
		/// this <see cref="ToolView"/>.
		/// </summary>
		public static readonly DependencyProperty CurrentPaneProperty = DependencyProperty.Register("CurrentPane", typeof(Object), typeof(ToolView));

		/// <summary>
		/// Registered privately, so the closing and closed commands can be supplied only through
		/// the bindings set in the constructor.
		/// </summary>
		private static readonly DependencyProperty ClosingCommandProperty = DependencyProperty.Register("ClosingCommand", typeof(ICommand), typeof(ToolView));
		private static readonly DependencyProperty ClosedCommandProperty = DependencyProperty.Register("ClosedCommand", typeof(ICommand), typeof(ToolView));

		/// <summary>
		/// Occurs when this <see cref="ToolView"/> instance has been selected.
		/// </summary>
		public event EventHandler Selected;

		/// <summary>
		/// Initialize a new <see cref="ToolView"/> instance.
		/// </summary>
		/// <param name="regionManager">An <see cref="IRegionManager"/> to use. This cannot be <see langword="null"/>.</param>
		/// <param name="scope">The layout scope to use.</param>
		/// <param name="workspace">An <see cref="IWorkspaceDocumentService"/> to use. This cannot be <see langword="null"/>.</param>
		/// <param name="serviceLocator">An <see cref="IServiceLocator"/> to use.</param>
		public ToolView(IRegionManager regionManager, String scope, IWorkspaceDocumentService workspace, IServiceLocator serviceLocator) {
			Requires.NotNull(regionManager, "regionManager");
			Requires.NotNull(workspace, "workspace");
			Requires.NotNull(serviceLocator, "serviceLocator");
			
			// These bindings have no Source, so they resolve against whatever DataContext is set
			// later. The close handler reads the commands only through these two private
			// properties.
			this.SetBinding(ToolView.ClosingCommandProperty, new Binding("Commands.Closing"));
			this.SetBinding(ToolView.ClosedCommandProperty, new Binding("Commands.Closed"));

			// Set before InitializeComponent so bindings in the markup that read Container find an
			// instance whose active pane is this view.
			this.Container = new PaneContainer() { ActivePane = this };

			this.InitializeComponent();

			// This and every later step use the named elements, which exist only after
			// InitializeComponent has run.
			DockRegion.SetLayoutScope(this.manager, scope);

			// CurrentPane follows the docking manager's active content. When nothing is active,
			// the binding yields no value and CurrentPane is null.
			this.SetBinding(ToolView.CurrentPaneProperty, new Binding("ActiveContent.View") { Source = this.manager });

			// The locator and workspace are attached to the docking manager, not to this view, so
			// anything that needs them must look them up on the manager.
			Attached<IServiceLocator>.SetValue(this.manager, serviceLocator);

			Attached<IWorkspaceDocumentService>.SetValue(this.manager, workspace);
			// Each named area gets the same region manager, so regions declared inside the menu,
			// status and navigation areas register with the shared one.
			Prism.Regions.RegionManager.SetRegionManager(this.manager, regionManager);
			Prism.Regions.RegionManager.SetRegionManager(this.status, regionManager);
			Prism.Regions.RegionManager.SetRegionManager(this.menu, regionManager);
			Prism.Regions.RegionManager.SetRegionManager(this.navigation, regionManager);
		}

		/// <summary>
		/// Identifies the <see cref="DockingManager"/> property.
		/// </summary>
		public DockingManager DockingManager {
			get { return this.manager; }
		}

		/// <summary>
		/// Identifies the <see cref="Container"/> property.
		/// </summary>
		public PaneContainer Container {
			get { return (PaneContainer)this.GetValue(ToolView.ContainerProperty); }
			set { this.SetValue(ToolView.ContainerProperty, value); }
		}
		/// <summary>
		/// Identifies the <see cref="CurrentPane"/> property.
		/// </summary>
		public Object CurrentPane {
			get { return this.GetValue(ToolView.CurrentPaneProperty); }
			set { this.SetValue(ToolView.CurrentPaneProperty, value); }
		}

		/// <summary>
		/// Retrieves the value of the <see cref="MenuProperty"/> attached WPF property for the specified element.
		/// </summary>
		/// <param name="element">The <see cref="FrameworkElement"/></param> having the attached WPF property.
		/// <returns>A value specifying a <see cref="ItemsControl"/> as the menu view of the specified <paramref name="element"/> instance.</returns>
		public static ItemsControl GetMenu(FrameworkElement element) {
			Requires.NotNull(element, "element");
			return (ItemsControl)element.GetValue(ToolView.MenuProperty);
		}

		/// <summary>
		/// Sets the value of the <see cref="MenuProperty"/> attached WPF property for the specified element.
		/// </summary>
		/// <param name="element">The <see cref="FrameworkElement"/> on which to set the attached WPF property.</param>
		/// <param name="value"></param>
		/// <exception cref="ArgumentNullException"><paramref name="element"/> is <see langword="null"/> </exception>
		public static void SetMenu(FrameworkElement element, ItemsControl value) {
			Requires.NotNull(element, "element");
			element.SetValue(ToolView.MenuProperty, value);
		}

		/// <summary>
		/// Retrieves the value of the <see cref="StatusProperty"/> attached WPF property for the specified element.
		/// </summary>
		/// <param name="element">The <see cref="FrameworkElement"/></param> having the attached WPF property.
		/// <returns>A value specifying a <see cref="ItemsControl"/> as the status view of the specified <paramref name="element"/> instance.</returns>
		public static ItemsControl GetStatus(FrameworkElement element) {
			Requires.NotNull(element, "element");
			return (ItemsControl)element.GetValue(ToolView.StatusProperty);
		}

		/// <summary>
		/// Sets the value of the <see cref="StatusProperty"/> attached WPF property for the specified element.
		/// </summary>
		/// <param name="element">The <see cref="FrameworkElement"/> on which to set the attached WPF property.</param>
		/// <param name="value"></param>
		/// <exception cref="ArgumentNullException"><paramref name="element"/> is <see langword="null"/> </exception>
		public static void SetStatus(FrameworkElement element, ItemsControl value) {
			Requires.NotNull(element, "element");
			element.SetValue(ToolView.StatusProperty, value);
		}

		private void OnCloseExecuted(Object sender, ExecutedRoutedEventArgs e) {
			// Closing gets a CancelEventArgs. If it sets Cancel, Closed is never run. If no
			// Closing command is bound, nothing runs, even when a Closed command exists.
			ICommand command = this.GetValue(ToolView.ClosingCommandProperty) as ICommand;

			var args = new CancelEventArgs();

			if(command != null) {
				// Execute is called directly, without asking CanExecute first.
				command.Execute(args);

				if(!args.Cancel) {
					command = this.GetValue(ToolView.ClosedCommandProperty) as ICommand;

					if(command != null) {
						command.Execute(EventArgs.Empty);
					}
				}
			}
		}

		internal void Activate() {
		}

		/// <summary>
		/// Raises the <see cref="Selected"/> event.
		/// </summary>
		public void OnToolViewSelected() {
			this.OnSelected();
		}

		private void OnSelected() {
			// Off the UI thread, the call re-enters itself through Dispatcher.Invoke, so Selected
			// handlers always run on the dispatcher thread. The calling thread blocks until they
			// finish.
			if(this.CheckAccess()) {
				Event.Raise(this.Selected, this);
			} else
				this.Dispatcher.Invoke(new Action(this.OnSelected));
		}

		/// <summary>
		/// Clear all bindings associated with this <see cref="ToolView"/> instance to enable disposal.
		/// </summary>
		public void Dispose() {
			// This removes the Closing, Closed and CurrentPane bindings. Afterwards the Close
			// command does nothing and CurrentPane stops following the docking manager.
			BindingOperations.ClearAllBindings(this);
		}
	}
}
