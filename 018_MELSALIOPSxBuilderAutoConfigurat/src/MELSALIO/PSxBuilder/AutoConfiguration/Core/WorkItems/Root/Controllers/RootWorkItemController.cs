using MELSALIO.PSxBuilder.AutoConfiguration.Core.WorkItems.Root.Screens;
using MELSALIO.PSxBuilder.AutoConfiguration.Core.WorkItems.Root.Screens.ViewModel;
using Prism.Regions;
using CommonServiceLocator;
using Microsoft.Practices.Unity;
using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.Presentation.Shell;
using ALVATRO.ToolPattern.Presentation.ViewModels;
using ALVATRO.ToolPattern.Presentation.Views;
using ALVATRO.ToolPattern.WorkItems;


namespace MELSALIO.PSxBuilder.AutoConfiguration.Core.WorkItems.Root.Controllers
{
    /// <summary>
    /// WorkitemController de l'Item Root reference de tous les autres Item
    /// C'est le point central de support de toutes les vues qui seront utiliser dans le module
    /// </summary>
    public class RootWorkItemController : WorkItemController
    {
        private readonly IShell shell;
        private IViewPort viewPort;

        /// <summary>
        /// Initialize a new instance of the <see cref="RootWorkItemController"/>
        /// </summary>
        /// <param name="shell">The main shell.</param>
        /// <param name="workItem">The parent workitem.</param>
        public RootWorkItemController(IShell shell, WorkItem workItem) : base(workItem)
        {
            // Without this check a null shell would make Start quietly open no window, because the
            // cast there yields null rather than throwing.
            Requires.NotNull(shell, "shell");
            this.shell = shell;
        }

        /// <summary>
        /// Start the root workitem : call automatically when the scenario start 
        /// </summary>
        protected override void Start()
        {
            base.Start();
           
            // display the view
            var shellService = shell as IShellService;            
            // Only a shell that also implements IShellService can open a view port; otherwise no
            // window opens and no region manager is registered.
            if (shellService != null)
            {
                var metadata = WorkItem.GetInstance<ToolMetadata>();
                 viewPort = shellService.OpenViewPort(metadata, WorkItem);

                 // Registers the view port as this work item's IRegionManager so that components
                 // resolved from this container get its regions. The explicit cast throws if the
                 // view port does not implement IRegionManager.
                 WorkItem.Container.RegisterInstance((IRegionManager)viewPort);
             }
        }


        public override bool CanDispose()
        {
           // Never blocks disposal, so the root work item can always be closed.
           return true;
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

    }
}
