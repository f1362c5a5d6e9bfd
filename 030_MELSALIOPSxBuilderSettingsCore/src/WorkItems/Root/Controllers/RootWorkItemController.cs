/*
 * Opens the settings tool's view port when its root work item starts, if the shell offers shell
 * services, and registers that view port as the work item's region manager; disposal is always
 * allowed.
 */
using Prism.Regions;
using CommonServiceLocator;
using Microsoft.Practices.Unity;

using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.Presentation.Shell;
using ALVATRO.ToolPattern.WorkItems;

namespace MELSALIO.PSxBuilder.Settings.Core.WorkItems.Root.Controllers
{
	public partial class RootWorkItemController : WorkItemController
	{
        private readonly IShell shell;
        /// <summary>
        /// Stays null when the shell is not an IShellService.
        /// </summary>
        private IViewPort viewPort;

        #region Constructors (1) 

        public RootWorkItemController(IShell shell, WorkItem workItem)
            : base(workItem)
        {
            // Rejects a null shell up front, since Start relies on it.
            Requires.NotNull(shell, "shell");

            this.shell = shell;
        }

        #endregion Constructors 

        #region Methods (2) 

        // Protected Methods (1) 

        protected override void Start()
        {            
            base.Start();

            var shellService = shell as IShellService;
			if (shellService != null)
			{
                viewPort = shellService.OpenViewPort(
                    WorkItem.GetInstance<ToolMetadata>(), WorkItem);
                // Components resolved from this work item's container afterwards receive the view
                // port as their region manager.
                WorkItem.Container.RegisterInstance(typeof(IRegionManager), viewPort);
			}
        }


        // Public Methods (1) 

        public override bool CanDispose()
        {
            return true;
        }

        #endregion Methods 

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }
    }
}
