using ALVATRO.ToolPattern.WorkItems;
using ALVATRO.ToolPattern.Presentation.ScreenControllers;
using MELSALIO.PSxBuilder.Report.Core.WorkItems.Root.Screens;
using ALVATRO.ToolPattern;
using Prism.Regions;
using Microsoft.Practices.Unity;
using MELSALIO.PSxBuilder.Report.Core;

namespace MELSALIO.PSxBuilder.Report.Core.WorkItems.Root.Controllers
{
    /// <summary>
    /// The root work item controller.
    /// </summary>
    public class RootWorkItemController
        : WorkItemController
    {
        private readonly ALVATRO.ToolPattern.Presentation.Shell.IShell shell;
        private ALVATRO.ToolPattern.Presentation.Shell.IViewPort viewPort;

        /// <summary>
        /// Initializes the root work item controller.
        /// </summary>
        /// <param name="shell">The shell hosting the tool</param>
        /// <param name="workItem">The parent work item</param>
        public RootWorkItemController(ALVATRO.ToolPattern.Presentation.Shell.IShell shell, WorkItem workItem)
            : base(workItem)
        {
            // A null shell fails here at construction rather than later in Start.
            Requires.NotNull(shell, "shell");
            this.shell = shell;
        }

        protected override void Start()
        {
            // The base start runs before the viewport is opened.
            base.Start();

            //register a root viewport at the shell level
            ALVATRO.ToolPattern.Presentation.Shell.IShellService shellService = shell as ALVATRO.ToolPattern.Presentation.Shell.IShellService;
            // If the shell is not an IShellService, no viewport is opened and no IRegionManager is
            // registered.
            if (shellService != null)
            {
                viewPort = shellService.OpenViewPort(WorkItem.GetInstance<ToolMetadata>(), WorkItem);
                // IRegionManager resolved from this work item's container then returns the tool's
                // own viewport.
                WorkItem.Container.RegisterInstance<IRegionManager>(viewPort);
            }
        }

        public override bool CanDispose()
        {
            // Disposal is always allowed.
            return true;
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }
    }
}
