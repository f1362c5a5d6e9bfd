using Prism.Regions;
using Microsoft.Practices.Unity;
using MELSALIO.PSxBuilder.PlantEdition.Core.WorkItems.Root.Screens;
using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.Presentation.Shell;
using ALVATRO.ToolPattern.WorkItems;

namespace MELSALIO.PSxBuilder.PlantEdition.Core.WorkItems.Root.Controllers
{
    /// <summary>
    /// Implements the workitem controller of the plant configurator root view.
    /// <remarks>
    /// The controller opens the view port that represents the main view of the plant configurator
    /// and registers it as the region manager of the workitem.
    /// </remarks>
    /// </summary>
    public class RootWorkItemController : WorkItemController
    {
        #region Fields

        /// <summary>
        /// Kept for Start; a view port is opened only if this shell also implements IShellService.
        /// </summary>
        private readonly IShell shell;
        private IViewPort viewPort;

        #endregion

        #region Construction

        /// <summary>
        /// Initializes a new instance of the RootWorkItemController class.
        /// </summary>
        /// <param name="shell">The parent shell.</param>
        /// <param name="workItem">The workitem to control.</param>
        /// <exception cref="System.ArgumentNullException">
        /// If shell is a null reference.
        /// </exception>
        public RootWorkItemController(IShell shell, WorkItem workItem) :
            base(workItem)
        {
            // Rejects a null shell here, so Start does not silently skip opening the view port.
            Requires.NotNull(shell, "shell");

            this.shell = shell;
        }

        #endregion

        #region WorkItemController overrides

        /// <summary>
        /// Let the workitem controller and thereby the workitem start.
        /// <remarks>
        /// The controller creates a view (view port) and registers it as region manager to the workitem.
        /// </remarks>
        /// </summary>
        protected override void Start()
        {
            // workitem controller
            base.Start();

            // Create and show view port
            var viewManager = shell as IShellService;

            // If the shell does not implement IShellService, no view port opens and the workitem
            // container gets no IRegionManager.
            if (viewManager != null)
            {
                // The view port is opened for this workitem, using the ToolMetadata instance
                // resolved from it.
                this.viewPort = viewManager.OpenViewPort(this.WorkItem.GetInstance<ToolMetadata>(),
                    this.WorkItem);

                this.WorkItem.Container.RegisterInstance<IRegionManager>(this.viewPort);
            }
        }

        /// <summary>
        /// Determines whether the entire work item is in a state that allows manual disposal.
        /// </summary>
        /// <returns>True if ready for disposal, false otherwise.</returns>
        public override bool CanDispose()
        {
            // This controller holds nothing that would hold back disposal.
            return true;
        }

        /// <summary>
        /// Releases the resources used by the reference.
        /// </summary>
        /// <param name="disposing">
        /// True to release both managed and unmanaged resources; False to release only unmanaged resources.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            // workitem controller
            base.Dispose(disposing);
        }

        #endregion
    }
}
