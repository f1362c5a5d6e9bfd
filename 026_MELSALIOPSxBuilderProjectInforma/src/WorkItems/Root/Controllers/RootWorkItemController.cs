/*
 * Starts the root work item of the project information tool. After the base start runs, the
 * controller asks the shell to open a view port for the tool metadata, which it gets from the work
 * item. It then registers that view port in the work item's container as the Prism region manager.
 * Disposal is always allowed and adds nothing to the base.
 */
using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.Presentation.Shell;
using ALVATRO.ToolPattern.WorkItems;
using ALVATRO.ToolPattern.Modularity;
using ALVATRO.ToolPattern.Configuration;
using ALVATRO.ToolPattern.Presentation.ScreenControllers;
using MELSALIO.PSxBuilder.ProjectInformation.Core.WorkItems.Root.Screens;
using CommonServiceLocator;
using Microsoft.Practices.Unity;
using Prism.Regions;
using System.Windows.Controls;


namespace MELSALIO.PSxBuilder.ProjectInformation.Core.WorkItems.Root.Controllers
{
    public class RootWorkItemController : WorkItemController
    {
        private readonly IShell shell;
        private IViewPort viewPort;
       
        public RootWorkItemController(IShell shell, WorkItem workItem)
            :
            base(workItem)
        {
            // A null shell is rejected here, so Start can cast the field without a null check of
            // its own.
            Requires.NotNull(shell, "shell");
            this.shell = shell;
        }

        protected override void Start()
        {
            base.Start();

            IShellService shellService = shell as IShellService;
            // If the shell does not implement IShellService, no view port is opened and no region
            // manager is registered.
            if (shellService != null)
            {
                viewPort = shellService.OpenViewPort(WorkItem.GetInstance<ToolMetadata>(), WorkItem);
                WorkItem.Container.RegisterInstance<Prism.Regions.IRegionManager>(viewPort);
            }
        }

        public override bool CanDispose()
        {
            return true;
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
           
        }
    }
}
