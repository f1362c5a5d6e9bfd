/*
 * Controller for a work item that, when started, asks the shell to open a view port and registers
 * it in the work item's container; disposal is always allowed.
 */
using Prism.Regions;
using CommonServiceLocator;
using Microsoft.Practices.Unity;
using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.Presentation.Shell;
using ALVATRO.ToolPattern.WorkItems;

namespace MELSALIO.PSxBuilder.ControlUnitEdition.Core.WorkItems.Root.Controllers
{
    public class RootWorkItemController : WorkItemController
    {
        private readonly IShell shell;
        private IViewPort viewPort;

        public RootWorkItemController(IShell shell, WorkItem workItem) : base(workItem)
        {
            Requires.NotNull(shell, "shell");
            this.shell = shell;
        }

        protected override void Start()
        {
            base.Start();
            var shellService = shell as IShellService;
            // If the shell does not implement IShellService, no view port is opened and nothing is
            // registered.
            if (shellService != null)
            {
                viewPort = shellService.OpenViewPort(WorkItem.GetInstance<ToolMetadata>(), WorkItem);
                // Registers the view port under IRegionManager, so this container resolves that
                // type to it.
                WorkItem.Container.RegisterInstance((IRegionManager)viewPort);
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
