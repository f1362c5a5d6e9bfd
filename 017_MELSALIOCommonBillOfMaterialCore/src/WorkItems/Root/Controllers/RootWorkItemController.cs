using Microsoft.Practices.Unity;

using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.WorkItems;
using ALVATRO.ToolPattern.Presentation.Shell;
using MELSALIO.Common.BillOfMaterial.Core;

namespace MELSALIO.Common.BillOfMaterial.Core.WorkItems.Root.Controllers
{
    /// <summary>
    ///     Controls most of the actions when the root workitem is present
    /// </summary>
    public class RootWorkItemController : ALVATRO.ToolPattern.WorkItems.WorkItemController
    {
        /// <summary>
        ///     Reference to the shell
        /// </summary>
        private readonly IShell shell;
        /// <summary>
        ///     Reference to the ViewPort
        /// </summary>
        private IViewPort viewPort;

        /// <summary>
        ///     Overload constructor.  The <see cref = "RootWorkItem" /> and the <see cref="IShell"/> 
        ///     will be injected when the controller is instantiated.
        /// </summary>
        /// <param name="workItem">Reference to the RootWorkItem</param>
        /// <param name="shell">Reference to the shell</param>
        public RootWorkItemController(IShell shell, ALVATRO.ToolPattern.WorkItems.WorkItem workItem) : base(workItem)
        {
            Requires.NotNull(shell, "shell");
            this.shell = shell;
        }

        /// <summary>
        ///     Start method of the <see cref="RootWorkItemController" />.
        /// </summary>
        protected override void Start()
        {
            base.Start();

            //check if there is a shell
            IShellService service = this.shell as IShellService;
            // A shell that is not an IShellService gets no view port, and no IRegionManager is
            // registered in this work item's scope.
            if (service != null)
            {
                // Registered in the work item's own container, so anything resolving
                // IRegionManager from this scope gets this view port.
                viewPort = service.OpenViewPort(WorkItem.GetInstance<ToolMetadata>(), WorkItem);
                //register the viewPort as the IRegionManager on to the scope of our WorkItem
                WorkItem.Container.RegisterInstance<Prism.Regions.IRegionManager>(viewPort);
            }
        }

        /// <summary>
        ///     Can dispose method of the RootWorkItemController.
        /// </summary>
        /// <returns>
        ///     True if the <see cref="WorkItem" /> may close.
        /// </returns>
        public override bool CanDispose()
        {
            // Closing is never vetoed.
            return true;
        }

        /// <summary>
        ///     Dispose method of the <see cref="WorkItem" />.
        /// </summary>
        /// <param name="disposing">
        ///     True if we are disposing.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }
    }
}
