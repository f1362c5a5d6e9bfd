/*
 * Work item controller that ties three other modules' lifetimes to its own. On start it asks the
 * module manager to run each of the three modules whose catalog entry is still uninitialized, then
 * starts itself. On dispose it asks the manager to stop each of them found in any other state,
 * then disposes itself. Both passes fetch the manager from the work item given to the constructor
 * and look the modules up by fixed identifier strings in the manager's catalog.
 */
using CommonServiceLocator;
using ALVATRO.Framework.Modularity;
using ALVATRO.ToolPattern.Modularity;
using ALVATRO.ToolPattern.WorkItems;

namespace MELSALIO.PSxBuilder.Core.WorkItems.Root.Controllers
{
    /// <summary>
    /// Controller to manage the dependency modules of the module
    /// </summary>
    public class DependencyModulesWorkItemController : WorkItemController
    {
        /// <summary>
        /// Kept so Start and Dispose can resolve the module manager from the same work item the
        /// base controller was built with.
        /// </summary>
        private readonly WorkItem workItem;

        #region Modules Identifiers

        /// <summary>
        /// Catalog keys for the three modules; the null checks below skip any identifier whose
        /// catalog lookup gives null, in both Start and Dispose.
        /// </summary>
        private readonly string ProjectManagementModuleId =
            "http://zallanex-electric.com/2014/modules/MELSALIO.PSxBuilder.ProjectManagement";

        private readonly string ConfigurationModuleId =
            "http://zallanex-electric.com/2014/modules/MELSALIO.PSxBuilder.Configuration";
        
        private readonly string QuotationModuleId =
            "http://zallanex-electric.com/2014/modules/MELSALIO.PSxBuilder.Quotation";

        #endregion

        #region Constructors

        public DependencyModulesWorkItemController(WorkItem workItem)
            : base(workItem)
        {
            this.workItem = workItem;
        }
        #endregion

        #region Controller methods

        /// <summary>
        /// Runs each dependent module only if it is in the catalog and in the Uninitialized state, so a
        /// module that is already running is not started a second time, then starts this
        /// controller.
        /// </summary>
        protected override void Start()
        {
            // Manage dependency Modules
            var mm = workItem.GetInstance<IModuleManager>();
            IModuleCatalog catalog = mm.Catalog;
            IModuleHost module =
                catalog[ProjectManagementModuleId];
            // A module in any state other than Uninitialized is left alone here, so a module
            // already started elsewhere is not run twice.
            if (module != null && module.Status == ModuleStatus.Uninitialized)
            {
                mm.Run(ProjectManagementModuleId);
            }
            module = catalog[ConfigurationModuleId];
            if (module != null && module.Status == ModuleStatus.Uninitialized)
            {
                mm.Run(ConfigurationModuleId);
            }
            module = catalog[QuotationModuleId];
            if (module != null && module.Status == ModuleStatus.Uninitialized)
            {
                mm.Run(QuotationModuleId);
            }
            base.Start();
        }

        protected override void Dispose(bool disposing)
        {
            // Manage dependency Modules
            var mm = workItem.GetInstance<IModuleManager>();
            IModuleCatalog catalog = mm.Catalog;
            IModuleHost module =
                catalog[ProjectManagementModuleId];
            // Any status other than Uninitialized counts as started, so a module that was run by
            // some other code, not by this controller, is stopped here as well.
            if (module != null && module.Status != ModuleStatus.Uninitialized)
            {
                mm.Stop(ProjectManagementModuleId);
            }
            module = catalog[ConfigurationModuleId];
            if (module != null && module.Status != ModuleStatus.Uninitialized)
            {
                mm.Stop(ConfigurationModuleId);
            }
            module = catalog[QuotationModuleId];
            if (module != null && module.Status != ModuleStatus.Uninitialized)
            {
                mm.Stop(QuotationModuleId);
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Disposal is never vetoed: this controller always reports that it can be disposed.
        /// </summary>
        public override bool CanDispose()
        {
            return true;
        }

        #endregion
    }
}
