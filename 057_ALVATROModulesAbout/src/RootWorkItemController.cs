namespace ALVATRO.Modules.About
{
    using System;
    using System.ComponentModel.Composition.Hosting;
    using System.Windows.Threading;
    using ALVATRO.ToolPattern;
    using ALVATRO.ToolPattern.Client.About;
    using ALVATRO.ToolPattern.Events;
    using ALVATRO.ToolPattern.Extensibility;
    using ALVATRO.ToolPattern.Localization;
    using ALVATRO.ToolPattern.Presentation;
    using ALVATRO.ToolPattern.Presentation.Shell;
    using ALVATRO.ToolPattern.Presentation.Shell.Extensibility;
    using ALVATRO.ToolPattern.Resources;
    using ALVATRO.ToolPattern.Unity;
    using ALVATRO.ToolPattern.WorkItems;
    using Microsoft.Practices.Unity;
    using System.Windows;
    using System.Windows.Ink;

    /// <summary>
    /// On start, opens the module's view port, then registers the help menu button and its
    /// commands.
    /// </summary>
    public class RootWorkItemController : WorkItemController
    {
        #region Constants

        /// <summary>
        /// Menu items registered under this contract become the entries of the help menu button.
        /// </summary>
        public static readonly string HelpMenuContract = "http://zallanex-electric.com/workbench/shell/toolbar/helpMenu";

        /// <summary>
        /// The shell toolbar, the application resources merged into the application, and the
        /// localization providers.
        /// </summary>
        private const string ToolBarContract = "http://zallanex-electric.com/workbench/shell/toolbar";
        private const string ResourcesContract = "http://zallanex-electric.com/workbench/resources/application";
        private const string LocalizationContract = "http://zallanex-electric.com/presentation/localization";

        #endregion

        #region Fields

        private readonly IShell shell;
        private readonly Dispatcher dispatcher;

        private IViewPort viewPort;
        private IExtensibilityManager extensibilityManager;
        private ILocalizationProvider localizationProvider;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="RootWorkItemController"/> class.
        /// </summary>
        /// <param name="shell">The shell for this <see cref="WorkItemController"/>.</param>
        /// <param name="workItem">The <see cref="WorkItem"/> that will be managed by this <see cref="WorkItemController"/>.</param>
        /// <param name="dispatcher">The UI thread dispatcher.</param>
        public RootWorkItemController(IShell shell, WorkItem workItem, Dispatcher dispatcher)
			: base(workItem)
		{
            // Both are required; a null shell or dispatcher is rejected at construction.
            Requires.NotNull<IShell>(shell, Resources.Toolbars.Shell);
            Requires.NotNull<Dispatcher>(dispatcher, Resources.Toolbars.Dispatcher);

            this.shell = shell;
            this.dispatcher = dispatcher;
		}

		#endregion

		#region WorkItemController Overrides

		/// <summary>
		/// Configure the <see cref="WorkItem"/>.
		/// </summary>
		protected override void Configure()
        {
            base.Configure();
        }
		#endregion

		#region Private Methods

		/// <summary>
		/// Start calls this after it tries to open the view port; commands are only added when a
		/// view port exists.
		/// </summary>
		private void ConfigureToolBar(IUnityContainer container)
        {
			// Create the the help Menu Button and the help menu contract.
			container.RegisterSingleton<ToolBarItem, HelpMenuButton>("HelpMenuButton", new InjectionMember[] {
				new InjectionConstructor(
						new ExtensionPointInjectionValue(typeof(IExtensionPoint<ToolBarMenuButtonItem>), typeof(ToolBarMenuButtonItem), HelpMenuContract),
						new ResolvedParameter<ILocalizationProvider>())
			});

			// Without a shell service the view port stays null, and none of the three commands is
			// registered.
			if (this.viewPort != null)
			{
				// Add command that opens the about box.
				this.viewPort.AddCommand(AboutButtonMenuItem.AboutButtonItemALVATROCommand);
				
				// Add command that opens the user manual in PDF.
				this.viewPort.AddCommand(HelpButtonMenuItem.HelpButtonItemALVATROCommand);

                this.viewPort.AddCommand(HelpButtonMenuItem.HelpApplicationALVATROCommand);
			}

			IEventBroker broker = container.Resolve<IEventBroker>();

            // Retrieve the ExtensibilityManager service.
            extensibilityManager = container.Resolve<IExtensibilityManager>();

            // Retrieve the LocalizationProvider service.
			localizationProvider = container.Resolve<ILocalizationProvider>();

			// The help menu point and its About and Help items, the help menu button on the shell
			// toolbar, the shapes they draw and the texts under the About toolbar key.
			var resourceProvider = new ResourceProvider(new AboutResourceConfiguration());
			extensibilityManager.Register(new AggregateCatalog(
				new ExtensionPointCatalog(new IExtensionPointDefinition[] { new ExtensionPointDefinition(HelpMenuContract) }),
				new ExtensionCatalog(
					new ExtensionDefinition(LocalizationContract, () => resourceProvider),
					new ExtensionDefinition(ResourcesContract, () => container.Resolve<Shapes>()),
					new ExtensionDefinition(HelpMenuContract, () => container.Resolve<AboutButtonMenuItem>()),
					new ExtensionDefinition(HelpMenuContract, () => container.Resolve<HelpButtonMenuItem>()),
					new ExtensionDefinition(ToolBarContract, () => container.Resolve<ToolBarItem>("HelpMenuButton")))));

            // ShellLoaded is called when the shell publishes its started event.
            broker.RegisterSubscriber("http://zallanex-electric.com/workbench/shell/started", this.ShellLoaded);
        }
        
		protected override void Start()
		{
			// Resolved from the work item rather than the injected field; when the shell is not an
			// IShellService, no view port opens.
			IShell shell = WorkItem.GetInstance<IShell>();
			IShellService shellService = shell as IShellService;
			if (shellService != null)
			{
				// This has to come before ConfigureToolBar, which reads the view port.
				this.viewPort = shellService.OpenViewPort(WorkItem.GetInstance<ToolMetadata>(), this.WorkItem);
			}

			// Toolbar setup goes through the UI dispatcher because it creates and wires WPF
			// objects.
			UIDispatcher.Current.Invoke((Action)delegate
			{
				ConfigureToolBar(this.WorkItem.Container);
			});
			
			base.Start();
		}

        protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}

        public override bool CanDispose()
        {
            // Always answers false when asked whether disposal is allowed.
            return false;
        }

		private void ShellLoaded (object sender, EventArgs args)
        {
        }

        #endregion
    }
}
