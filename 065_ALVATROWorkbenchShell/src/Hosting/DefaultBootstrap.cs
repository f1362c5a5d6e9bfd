/*
 * Wires the workbench shell into a Unity container at startup. Configuring registers the
 * application controller, the main window view and view model, the two display-mode command models
 * and the workspace document service, adds region adapters, applies the single-tool setting, and
 * finally resolves the controller and registers it under its shell interfaces. A later initialize
 * step adds the shell's resource provider to the extensibility manager. The two full-screen
 * command models hold no reference to each other; they are linked only by a topic string that one
 * publishes and the other subscribes to.
 */
namespace ALVATRO.Workbench.Shell.Hosting
{
	using System.Collections.Generic;
	using Microsoft.Practices.Unity;
	using Prism.Regions;
	using ALVATRO.Framework.Presentation.Docking;
	using ALVATRO.Framework.Presentation.StatusBars;
    using ALVATRO.ToolPattern;
    using ALVATRO.ToolPattern.ComponentModel;
    using ALVATRO.ToolPattern.Configuration;
	using ALVATRO.ToolPattern.Controllers;
	using ALVATRO.ToolPattern.Events;
	using ALVATRO.ToolPattern.Events.Unity;
	using ALVATRO.ToolPattern.Extensibility;
	using ALVATRO.ToolPattern.Hosting;
    using ALVATRO.ToolPattern.Localization;
    using ALVATRO.ToolPattern.Presentation;
    using ALVATRO.ToolPattern.Presentation.Commands;
    using ALVATRO.ToolPattern.Presentation.Shell;
    using ALVATRO.ToolPattern.Presentation.Shell.Extensibility;
    using ALVATRO.ToolPattern.Presentation.ViewModels;
    using ALVATRO.ToolPattern.Resources;
    using ALVATRO.ToolPattern.Security;
    using ALVATRO.ToolPattern.Unity;
	using ALVATRO.ToolPattern.Licensing;
	using Xceed.Wpf.AvalonDock;

	using ALVATRO.Workbench.Shell.Commands;
	using ALVATRO.Workbench.Shell.Resources;
	using ALVATRO.Workbench.Shell.ViewModels;
	using ALVATRO.Workbench.Shell.Views;

    internal class DefaultBootstrap : IBootstrap, IConfigure<IUnityContainer>, IInitialize<IUnityContainer>
    {
        /// <summary>
        /// Gets the name of the component.
        /// </summary>
        /// <value>The name of the component.</value>
        public string ComponentName
        {
            get { return "Shell"; }
        }

        /// <summary>
        /// The order matters: Initialize resolves ApplicationController, which needs the
        /// registrations from Configure, and ConfigureOneTool must run after Configure so that its
        /// singleton workspace service registration replaces the earlier one, since Unity keeps the
        /// last registration for a type.
        /// </summary>
        void IConfigure<IUnityContainer>.Configure(IUnityContainer container)
        {
            Requires.NotNull(container, nameof(container));

            Configure(container);
            ConfigureRegions(container);
            ConfigureOneTool(container);
            Initialize(container);
        }

        private static void Configure(IUnityContainer container)
        {
            // Register Shell
            container.RegisterSingleton<ApplicationController>(
            	new InjectionConstructor(new ResolvedParameter<IUnityContainer>()),
				// Compatibility
            	new EventPublicationInjectionMember(new PublicationInfo("http://zallanex-electric.com/workbench/shell/started", "Started"), container),
            	new EventPublicationInjectionMember(new PublicationInfo("http://zallanex-electric.com/workbench/shell/closing", "Closing"), container),
            	new EventPublicationInjectionMember(new PublicationInfo("http://vendor.example/workbench/shell/closed", "Closed"), container),
            	new EventPublicationInjectionMember(new PublicationInfo(LicenseSetting.Identifier, "Exiting"), container));
            // The registration name is what links this view to the WindowViewModel.View property
            // below, which resolves an object by the same name; renaming one without the other
            // breaks the injection.
            container.RegisterType<object, WindowView>("WindowView");
            // The view model takes the singleton ApplicationController, and its DragEnter,
            // DragOver, DragLeave and Drop events are published as topics.
            container.RegisterType<WindowViewModel>(
                new InjectionConstructor(
                    new ExtensionPointInjectionValue(typeof(IExtensionPoint<ToolBarItem>), typeof(ToolBarItem), "http://zallanex-electric.com/workbench/shell/toolbar"),
                    new ExtensionPointInjectionValue(typeof(IExtensionPoint<ViewModel>), typeof(ViewModel), "http://vendor.example/workbench/shell/projectmanager"),
                    new ResolvedParameter<ISecurityManager>(),
                    new ResolvedParameter<ILocalizationProvider>(),
                    new ResolvedParameter<ApplicationController>()),
                new InjectionProperty(nameof(WindowViewModel.View), new ResolvedParameter<object>("WindowView")),
            	// Compatibility
            	new EventPublicationInjectionMember(new PublicationInfo("http://vendor.example/workbench/shell/dragenter", "DragEnter"), container),
            	new EventPublicationInjectionMember(new PublicationInfo("http://vendor.example/workbench/shell/dragover", "DragOver"), container),
            	new EventPublicationInjectionMember(new PublicationInfo("http://vendor.example/workbench/shell/dragleave", "DragLeave"), container),
            	new EventPublicationInjectionMember(new PublicationInfo("http://vendor.example/workbench/shell/drop", "Drop"), container));

            // The brand information the window title and the tools read (ApplicationName setting).
            container.RegisterSingleton<JaldaVex.Business.IBrandInformation, BrandInformation>(new InjectionConstructor());

            container.RegisterHierarchical<IRegionViewRegistry, RegionViewRegistry>();
            // The subscribed topic matches the one ReturnFromFullScreenModeCommandModel publishes
            // its ContextualDisplayModeChange event under, so executing that command calls this
            // singleton's private OnContextualDisplayModeChange, which switches the window back if
            // it is in full screen.
            container.RegisterSingleton<ICommandModel, ToggleDisplayModeCommandModel>(
            	"ToggleDisplayMode",
				new EventSubscriptionInjectionMember(new SubscriptionInfo("http://vendor.example/workbench/shell/contextualdisplaymodechange", "OnContextualDisplayModeChange"), container));
            // Registered per resolve rather than as a singleton, so each resolved instance
            // publishes its own event to the shared topic.
            container.RegisterType<ICommandModel, ReturnFromFullScreenModeCommandModel>(
            	"ReturnFromFullScreen",
            	// Compatibility
				new EventPublicationInjectionMember(new PublicationInfo("http://vendor.example/workbench/shell/contextualdisplaymodechange", nameof(ReturnFromFullScreenModeCommandModel.ContextualDisplayModeChange)), container));

            // Register Workspace document service
            container.RegisterType<IWorkspaceDocumentService, WorkspaceDocumentService>();
                container.RegisterRemapping<ITabbedWorkspaceService, IWorkspaceDocumentService>();

			// Register Shell global commands
			container.RegisterType<GlobalCommandDispatcherExtension>(
				"ShellGlobalCommands",
				new InjectionConstructor(new ResolvedParameter<IGesturedCommandsSet>("ShellCommandsSet"), new ResolvedParameter<IShell>()));

			// Register main commands set
			container.RegisterSingleton<IGesturedCommandsSet, ShellCommandsSet>("ShellCommandsSet");
        }

        private static void ConfigureRegions(IUnityContainer container)
        {
            // Region adapters are taken from the container so they get their own dependencies
            // injected; the mappings let Prism regions be placed on status panels and docking
            // managers.
            RegionAdapterMappings mappings = container.Resolve<RegionAdapterMappings>();
            mappings.RegisterMapping(typeof(StatusPanel), container.Resolve<StatusPanelRegionAdapter>());
            mappings.RegisterMapping(typeof(DockingManager), container.Resolve<AvalonDockRegionAdapter>());
        }

        private static void ConfigureOneTool(IUnityContainer container)
        {
            // The setting is read once here; changing it later has no effect on registrations
            // already made.
            if (AppSettings.Current.Workbench.OneTool)
            {
                container.RegisterSingleton<IWorkspaceDocumentService, WorkspaceDocumentService>();
                container.RegisterRemapping<ITabbedWorkspaceService, IWorkspaceDocumentService>();

                // An IViewPortMetadata registered earlier takes precedence, so the defaults below
                // (not closable, id "OneTool") are used only when none exists.
                if (container.IsTypeRegistered<IViewPortMetadata>()) return;

                container.RegisterSingleton<IViewPortMetadata, ViewPortMetadata>(
                    new InjectionProperty(nameof(IViewPortMetadata.AllowClose), false),
                    new InjectionProperty(nameof(IViewPortMetadata.Id), "OneTool"));
            }
        }

        private static void Initialize(IUnityContainer container)
        {
            // One controller instance is shared: it is registered below as the named shell
            // IController, as IShellService and as IShell, so all three resolve to the same
            // object.
            ApplicationController controller = container.Resolve<ApplicationController>();
            container.RegisterInstance<IController>(ControllerName.Shell, controller);
            container.RegisterInstance<IShellService>(controller);
            // IShell must be registered before ToggleDisplayModeCommandModel or the
            // ShellGlobalCommands dispatcher is resolved, since the command model's constructor
            // rejects a null shell.
            container.RegisterInstance<IShell>(controller);

            // Initialize commands
            container.Resolve<ICommandRepository>();
        }

        /// <summary>
        /// Publishes the shell's texts (its window's commands and the toolbar buttons) to the resource service once
        /// every component is configured.
        /// </summary>
        void IInitialize<IUnityContainer>.Initialize(IUnityContainer container)
        {
            Requires.NotNull(container, nameof(container));

            // The provider is built once, and the extension's factory returns that same instance
            // on every call.
            var resourceProvider = new ResourceProvider(new ResourceConfiguration());
            container.Resolve<IExtensibilityManager>().Register(new ExtensionCatalog(
                new ExtensionDefinition("http://zallanex-electric.com/presentation/localization", () => resourceProvider)));
        }

        private class ResourceConfiguration : IResourceConfiguration
        {
            /// <summary>
            /// Each mapping pairs a resource key with an adapter over a generated resource class,
            /// one for the shell's command texts and one for its toolbar texts.
            /// </summary>
            public IEnumerable<ResourceMapping> CreateResourceMappings()
            {
                yield return new ResourceMapping("http://zallanex-electric.com/workbench/localization/ShellCommandsResources", new ResourceManagerAdapter(typeof(ShellCommandsResources)));
                yield return new ResourceMapping("http://zallanex-electric.com/workbench/localization/toolbar", new ResourceManagerAdapter(typeof(ToolBarResources)));
            }
        }
    }
}
