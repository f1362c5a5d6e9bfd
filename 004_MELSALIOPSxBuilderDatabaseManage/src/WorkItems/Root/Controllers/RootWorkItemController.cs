/*
 * Controls the root work item. On start, if the shell is also a shell service, it opens a viewport
 * described by ToolMetadata and registers that viewport in the work item's container as the
 * IRegionManager. CanDispose returns true unconditionally, so disposal is always allowed.
 */
namespace MELSALIO.PSxBuilder.DatabaseManagement.Core.WorkItems.Root.Controllers
{
    using ALVATRO.ToolPattern;
    using ALVATRO.ToolPattern.Presentation.Shell;
    using ALVATRO.ToolPattern.WorkItems;
    using CommonServiceLocator;
    using Prism.Regions;
    using Microsoft.Practices.Unity;

    public partial class RootWorkItemController : WorkItemController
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

            // If the shell does not implement IShellService, no viewport is opened and no
            // IRegionManager is registered, so viewPort stays null.
            IShellService shellService = shell as IShellService;

            if (shellService != null)
            {
                this.viewPort = shellService.OpenViewPort(WorkItem.GetInstance<ToolMetadata>(), WorkItem);
                WorkItem.Container.RegisterInstance<IRegionManager>(this.viewPort);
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
