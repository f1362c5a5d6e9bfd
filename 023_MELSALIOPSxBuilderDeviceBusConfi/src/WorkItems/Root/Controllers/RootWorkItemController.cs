/*
 * Controls the root work item of the device bus configuration tool. On start it opens a shell view
 * port described by the work item's ToolMetadata and registers that view port as the container's
 * IRegionManager. A shell is required at construction, but the view port opens only if the shell
 * also implements IShellService. Disposal is always permitted and adds nothing to the base
 * behavior.
 */
using Prism.Regions;
using Microsoft.Practices.Unity;
using MELSALIO.PSxBuilder.DeviceBusConfiguration.Core.WorkItems.Root.Screens;
using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.Presentation.Shell;
using ALVATRO.ToolPattern.WorkItems;


namespace MELSALIO.PSxBuilder.DeviceBusConfiguration.Core.WorkItems.Root.Controllers
{
    public class RootWorkItemController : WorkItemController
    {
        private readonly IShell shell;
        /// <summary>
        /// Set only when Start opens a view port; it stays null if the shell lacks IShellService.
        /// </summary>
        private IViewPort viewPort;

        public RootWorkItemController(IShell shell, WorkItem workItem)
        : base(workItem)
        {
            Requires.NotNull(shell, "shell");
            this.shell = shell;
        }

        protected override void Start()
        {
            base.Start();
            IShellService shellService = this.shell as IShellService;
            if (shellService != null)
            {
                viewPort = shellService.OpenViewPort(WorkItem.GetInstance<ToolMetadata>(), WorkItem);
                // Region lookups in this work item then resolve to this view port.
                WorkItem.Container.RegisterInstance<IRegionManager>(viewPort);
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
