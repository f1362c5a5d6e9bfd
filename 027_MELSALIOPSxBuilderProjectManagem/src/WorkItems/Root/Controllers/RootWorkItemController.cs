/*
 * Root controller of the project management work item. On start it opens a viewport for the tool,
 * adds the project management view model to the shell's Main area, and runs the extensibility
 * screen controller. It then starts the project information module if the catalog holds it
 * uninitialized, and finally navigates to the project information view. Dispose releases the
 * extensibility screen controller that Start obtained.
 */
using ALVATRO.ToolPattern.Presentation.Shell;
using ALVATRO.ToolPattern.WorkItems;
using ALVATRO.ToolPattern;

namespace MELSALIO.PSxBuilder.ProjectManagement.Core.WorkItems.Root.Controllers
{
    using Prism.Regions;
    using Microsoft.Practices.Unity;

    using MELSALIO.PSxBuilder.ProjectManagement.Core.WorkItems.Root.Screens;
    using MELSALIO.PSxBuilder.Utilities;

    using ALVATRO.Framework.Modularity;
    using ALVATRO.ToolPattern.Modularity;
    using ALVATRO.ToolPattern.Presentation.UIComposition;
    using ALVATRO.ToolPattern.Presentation.ViewModels;

    public partial class RootWorkItemController : WorkItemController
    {
        private readonly IShell shell;
        private IViewPort viewPort;
        private ExtensibilityScreenController extScreenController;
        private WorkItem workItem;
        /// <summary>
        /// Catalog key for the project information module, set in the constructor and used both to
        /// look that module up and to run it.
        /// </summary>
        private readonly string ProjectInformationModuleId;

        public RootWorkItemController(IShell shell, WorkItem workItem)
            : base(workItem)
        {
            ProjectInformationModuleId = "http://vendor.example/2014/modules/MELSALIO.PSxBuilder.ProjectInformation";
            Requires.NotNull(shell, "shell");
            this.workItem = workItem;
            this.shell = shell;
        }

        protected override void Start()
        {
            base.Start();
            // The viewport is set up only when the shell also implements IShellService; otherwise
            // this method registers no IRegionManager.
            var service = shell as IShellService;
            if (service != null)
            {
                viewPort = service.OpenViewPort(this.WorkItem.GetInstance<ToolMetadata>(), this.WorkItem);
                // Registering the viewport as the work item's IRegionManager means later
                // resolutions of IRegionManager from this container get this viewport.
                this.WorkItem.Container.RegisterInstance<IRegionManager>(viewPort);
            }
            
            ViewModel _ProjectManagementViewModel = this.WorkItem.GetInstance<ViewModel>("ProjectManagementViewModel");
            var controller = shell as IWorkItemController;
            var _presentationConductor = controller.WorkItem.GetInstance<IPresentationConductor>();
            // The view model goes to the presentation conductor of the shell's own work item,
            // under the region name "Main".
            _presentationConductor.AddViewModel("Main", _ProjectManagementViewModel);
            extScreenController = WorkItem.GetService<ExtensibilityScreenController>();
            extScreenController.Execute();

            var moduleManager = workItem.GetInstance<IModuleManager>();
            var modules = moduleManager.Catalog;
            var mMData = modules[ProjectInformationModuleId];
            // Checking for null and for Uninitialized means the module runs only when the catalog
            // holds it and it has not yet been initialized.
            if (mMData != null && mMData.Status == ModuleStatus.Uninitialized)
            {
                moduleManager.Run(ProjectInformationModuleId);
            }

            // Navigation comes last, after the module that supplies the project information view
            // has had its chance to run.
            var projectManagementViewModel = this.WorkItem.GetInstance<ProjectManagementViewModel>("ProjectManagementViewModel");
            projectManagementViewModel.Navigate("ProjectInformationViewModel");
        }

        public override bool CanDispose()
        {
            return true;
        }

        protected override void Dispose(bool disposing)
        {
            // Only the extensibility controller is released here, and only on explicit disposal;
            // the field is still null if Start never ran.
            if (disposing && extScreenController != null)
            {
                extScreenController.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
