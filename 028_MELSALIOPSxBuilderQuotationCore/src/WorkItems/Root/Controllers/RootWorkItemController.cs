/*
 * Starts the quotation root work item. Start opens a view port when the shell supports it and
 * gives the quotation view model to the shell's presentation conductor. It then runs the
 * extensibility screen controller, starts two catalog modules and navigates to the
 * bill-of-material view. Start relies on the shell and work item fields that the constructor sets.
 * Dispose releases the extensibility screen controller that Start obtained.
 */
using Prism.Regions;
using Microsoft.Practices.Unity;
using System;
using ALVATRO.Framework.Modularity;
using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.ComponentModel;
using ALVATRO.ToolPattern.Controllers;
using ALVATRO.ToolPattern.Presentation.Shell;
using ALVATRO.ToolPattern.Presentation.UIComposition;
using ALVATRO.ToolPattern.Presentation.ViewModels;
using ALVATRO.ToolPattern.WorkItems;
using ALVATRO.ToolPattern.Modularity;
using MELSALIO.PSxBuilder.Quotation.Core.WorkItems.Root.Screens;
using MELSALIO.PSxBuilder.Utilities;

namespace MELSALIO.PSxBuilder.Quotation.Core.WorkItems.Root.Controllers
{
    /// <summary>
    /// Root <see cref="WorkItem"/> controller.
    /// </summary>
    public class RootWorkItemController : WorkItemController
    {
        private readonly IShell shell;
        IViewPort viewPort;
        ExtensibilityScreenController extScreenController;
        WorkItem workItem;
        
        private readonly string BillOfMaterialModuleId = "http://zallanex-electric.com/2014/modules/MELSALIO.Common.BillOfMaterial";
        private readonly string ReportModuleId = "http://zallanex-electric.com/2014/modules/MELSALIO.PSxBuilder.Report";

        /// <summary>
        /// Initialize an instance of <see cref="RootWorkItemController"/> class.
        /// </summary>
        /// <param name="shell">UI shell.</param>
        /// <param name="workItem">Work item on which the controller is operating.</param>
        /// <exception cref="ArgumentNullException">When the <paramref name="shell"/> parameter is null.</exception>
        public RootWorkItemController(IShell shell, WorkItem workItem)
            : base(workItem)
        {
            // A null shell throws ArgumentNullException before any field is set; the work item
            // goes to base unchecked here.
            Requires.NotNull(shell, "shell");
            this.workItem = workItem;
            this.shell = shell;
        }

        /// <summary>
        /// Starts the controller.
        /// </summary>
        protected override void Start()
        {
            base.Start();

            if (this.shell is IShellService)
            {
                // Only a shell that also implements IShellService gets a view port; otherwise
                // viewPort stays null and no IRegionManager is registered.
                this.viewPort = ((IShellService)this.shell).OpenViewPort(
                base.WorkItem.GetInstance<ToolMetadata>(), base.WorkItem);
                // Registering the view port as IRegionManager lets later resolutions from this
                // work item's container reach its regions.
                base.WorkItem.Container.RegisterInstance<IRegionManager>(
                this.viewPort);
            }

            var QuotationViewModel = WorkItem.GetInstance<ViewModel>("QuotationViewModel");

            var workItemController = shell as IWorkItemController;
            // The conductor comes from the shell's own work item, not this controller's, so the
            // view model is added at shell level under the name "Main".
            var presentationConductor = workItemController.WorkItem.GetInstance<IPresentationConductor>();

            presentationConductor.AddViewModel("Main", QuotationViewModel);

            // Kept in a field so Dispose can release it.
            extScreenController = base.WorkItem.GetService<ExtensibilityScreenController>();
            extScreenController.Execute();

            // Each module is started only when it is in the catalog and its status is still
            // Uninitialized, so a module that is already running or loaded is not started twice.
            var mm = workItem.GetInstance<IModuleManager>();
            var catalog = mm.Catalog;
            
            IModuleHost moduleHost;
            moduleHost = catalog[BillOfMaterialModuleId];
            if (moduleHost != null && moduleHost.Status == ModuleStatus.Uninitialized)
            {
                mm.Run(BillOfMaterialModuleId);
            }

            moduleHost = catalog[ReportModuleId];
            if (moduleHost != null && moduleHost.Status == ModuleStatus.Uninitialized)
            {
                mm.Run(ReportModuleId);
            }

            // Resolved again by the same name, but typed as the concrete screen class that exposes
            // Navigate; this comes after the Run calls.
            var quotationViewModel = WorkItem.GetInstance<MELSALIO.PSxBuilder.Quotation.Core.WorkItems.Root.Screens.QuotationViewModel>("QuotationViewModel");
            quotationViewModel.Navigate("BillOfMaterialViewModel");

        }

        #region IDisposable implementation

        /// <summary>
        /// Always returns true, so this controller never refuses disposal.
        /// </summary>
        public override bool CanDispose()
        {
            return true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The null check covers disposal before Start has assigned the field.
                if (extScreenController != null)
                    extScreenController.Dispose();
            }
            // Base disposal runs last, for both values of disposing.
            base.Dispose(disposing);
        }
        #endregion
    }
}
