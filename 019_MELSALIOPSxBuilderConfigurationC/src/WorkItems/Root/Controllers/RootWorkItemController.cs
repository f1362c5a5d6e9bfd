/*
 * Drives the configuration tool's lifetime inside the shell. Start opens a viewport when the shell
 * can, adds the named configuration view model to the shell's presentation conductor under "Main",
 * and executes the extensibility screen controller. It then runs the plant edition and control
 * unit configuration modules and navigates to the plant edition view. Dispose undoes this: it
 * stops those modules, disposes the screen controller and then calls the base. The extensibility
 * controller field is set in Start and read in Dispose, so that order matters.
 */
using CommonServiceLocator;
using Microsoft.Practices.Unity;
using MELSALIO.PSxBuilder.Configuration.Core.WorkItems.Root.Screens;
using MELSALIO.PSxBuilder.Resources;
using MELSALIO.PSxBuilder.Utilities;
using ALVATRO.Framework.Modularity;
using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.Controllers;
using ALVATRO.ToolPattern.Presentation.Shell;
using ALVATRO.ToolPattern.Presentation.UIComposition;
using ALVATRO.ToolPattern.Presentation.ViewModels;
using ALVATRO.ToolPattern.WorkItems;

namespace MELSALIO.PSxBuilder.Configuration.Core.WorkItems.Root.Controllers
{
    public class RootWorkItemController : WorkItemController
    {
        #region Private members
        private readonly IShell shell;
        private IViewPort viewPort;
        /// <summary>
        /// Assigned only in Start, so it is still null if Dispose runs without a prior Start; the
        /// null check in Dispose allows for that.
        /// </summary>
        private ExtensibilityScreenController extScreenController;
        private WorkItem workItem;
        #endregion

        /// <summary>
        /// Catalog keys for the modules; Start and Dispose look each one up in the module catalog
        /// before acting on it.
        /// </summary>
        private readonly string PlantEditionModuleId = "http://zallanex-electric.com/2014/modules/SE.PSxBuilder.PlantEdition";
        private readonly string ControlUnitConfigurationModuleId = "http://zallanex-electric.com/2014/modules/SE.PSxBuilder.ControlUnitConfiguration";
        private readonly string ProductSelectorModuleId = "http://zallanex-electric.com/2014/modules/SE.PSxBuilder.ProductSelector";

        public RootWorkItemController(IShell shell, WorkItem workItem)
            : base(workItem)
        {
            // Only the shell is checked here; the work item goes straight to the base constructor
            // and is also kept for module lookups.
            Requires.NotNull(shell, "shell");
            this.workItem = workItem;
            this.shell = shell;
        }

        protected override void Start()
        {
            base.Start();
            #region shell viewport

            IShellService service = shell as IShellService;
            if (service != null)
            {                    
                // Open Shell ViewPort
                viewPort = service.OpenViewPort(WorkItem.GetInstance<ToolMetadata>(), WorkItem);
                // Registers the viewport as this work item's Prism region manager. The step is
                // skipped when the shell is not an IShellService.
                WorkItem.Container.RegisterInstance<Prism.Regions.IRegionManager>(viewPort);
            }

            #region navigation builder

            // The same named instance is fetched again at the end of Start, typed as
            // Screens.ConfigurationViewModel, to start navigation.
            ViewModel viewModel = WorkItem.GetInstance<ViewModel>("ConfigurationViewModel");
            // Add navigation ViewModel into the Presentation Conductor
            IWorkItemController controller = shell as IWorkItemController;
            
            // The conductor comes from the shell's own work item, not this tool's, so the view
            // model is registered at shell level.
            IPresentationConductor conductor = 
                controller
                .WorkItem
                .GetInstance<IPresentationConductor>();
            conductor.AddViewModel("Main", viewModel);
            #endregion

            #endregion

            #region starting Extensibility screen controller

            // Executed before the modules are run; Dispose later disposes this same instance.
            extScreenController = WorkItem.GetService<ExtensibilityScreenController>();
            extScreenController.Execute();
            #endregion

            #region Load modules
            IModuleManager moduleManager = workItem.GetInstance<IModuleManager>();
            IModuleCatalog catalog = moduleManager.Catalog;

            // A module runs only if the catalog knows it and it is still Uninitialized. A module
            // already started is skipped rather than run twice.
            var module = catalog[PlantEditionModuleId];
            if (module != null && module.Status == ALVATRO.ToolPattern.Modularity.ModuleStatus.Uninitialized)
            {
                moduleManager.Run(PlantEditionModuleId);
            }

            module = catalog[ControlUnitConfigurationModuleId];
            if (module != null && module.Status == ALVATRO.ToolPattern.Modularity.ModuleStatus.Uninitialized)
            {
                moduleManager.Run(ControlUnitConfigurationModuleId);
            }

            #endregion

            // Initialize first view to be shown - PlantEditionView
            Screens.ConfigurationViewModel viewModelController = WorkItem.GetInstance<Screens.ConfigurationViewModel>("ConfigurationViewModel");
            // Navigation is the last step, after both modules have been run.
            viewModelController.Navigate(Resources.Constants.BuilderViewModel_PlantEditionViewModel);
        }

        /// <summary>
        /// Disposal is never refused; the teardown itself happens in Dispose.
        /// </summary>
        public override bool CanDispose()
        {
            return true;
        }

        protected override void Dispose(bool disposing)
        {
            #region Unload modules
            IModuleManager moduleManager = workItem.GetInstance<IModuleManager>();
            IModuleCatalog catalog = moduleManager.Catalog;

            // This is the inverse of the Start check: each known module whose status is anything
            // but Uninitialized is stopped, and unknown ones are skipped.
            var module = catalog[PlantEditionModuleId];
            if (module != null && module.Status != ALVATRO.ToolPattern.Modularity.ModuleStatus.Uninitialized)
            {
                moduleManager.Stop(PlantEditionModuleId);
            }

            module = catalog[ControlUnitConfigurationModuleId];
            if (module != null && module.Status != ALVATRO.ToolPattern.Modularity.ModuleStatus.Uninitialized)
            {
                moduleManager.Stop(ControlUnitConfigurationModuleId);
            }

            #endregion

            // The modules are stopped whatever the flag is; only the screen controller's disposal
            // depends on disposing being true.
            if (disposing && extScreenController != null)
            {
                extScreenController.Dispose();
            }
            
            base.Dispose(disposing);
        }
    }
}
