/*
 * Connects a Prism region to an AvalonDock DockingManager by creating a DockManagerRegion, handing
 * the docking manager to a workspace document service and attaching region behaviors. Adapt and
 * AttachBehaviors both prefer a service locator attached to the docking manager and fall back to
 * the one injected at construction, so one manager can use its own services.
 */
namespace ALVATRO.Framework.Presentation.Docking {
    using ALVATRO.ToolPattern;
    using ALVATRO.ToolPattern.Presentation;
    using ALVATRO.ToolPattern.Presentation.Docking;
    using CommonServiceLocator;
    using Microsoft.Practices.Unity;
    using Prism.Regions;
    using System.Diagnostics.CodeAnalysis;
    using Xceed.Wpf.AvalonDock;
    using ALVATRO.ToolPattern.Unity;
    using ALVATRO.ToolPattern.Presentation.Shell;

    public class AvalonDockRegionAdapter : RegionAdapterBase<DockingManager> {
        private readonly IServiceLocator serviceLocator;

        [SuppressMessage("Microsoft.Usage", "CA2214", Justification = "Container is REQUIRED AT RUNTIME but is NOT AVAILABLE at CONSTRUCTION.")]
        public AvalonDockRegionAdapter(
            IRegionBehaviorFactory regionBehaviorFactory,
            IServiceLocator serviceLocator
        ) : base(regionBehaviorFactory) {
            // Checked here because every adaptation may fall back to this locator.
            Requires.NotNull(serviceLocator, "serviceLocator");

            this.serviceLocator = serviceLocator;
        }

        protected override void Adapt(IRegion region, DockingManager regionTarget) {

            IServiceLocator locator = Attached<IServiceLocator>.GetValue(regionTarget) ?? serviceLocator;
            // A document service attached to the docking manager overrides resolution, and
            // whichever service is found is initialized with this docking manager.
            IWorkspaceDocumentService documentService = Attached<IWorkspaceDocumentService>.GetValue(regionTarget) ?? locator.GetInstance<IWorkspaceDocumentService>();
            documentService.Initialize(regionTarget);
        }

        protected override IRegion CreateRegion() {
            return new DockManagerRegion();
        }

        protected override void AttachBehaviors(IRegion region, DockingManager regionTarget) {
            base.AttachBehaviors(region, regionTarget);

            IServiceLocator locator = Attached<IServiceLocator>.GetValue(regionTarget) ?? serviceLocator;

            region.Behaviors.Add("ActiveViewsSynch", new ActiveViewsSynchRegionBehavior());
            // Resolved through locator.With(regionTarget), so the docking manager takes part in
            // building the behavior.
            region.Behaviors.Add("AvalonDock", locator.With(regionTarget).GetInstance<AvalonDockRegionBehavior>());

            // The optional behaviors are added only when the matching DockRegion flag is set on
            // the docking manager.
            if (DockRegion.GetAllowContextualSwitch(regionTarget)) {
                region.Behaviors.Add("NotifyContextualSwitch", locator.GetInstance<NotifyContextualSwitchRegionBehavior>());
            }

            if (DockRegion.GetUndoRedoSupport(regionTarget)) {
                region.Behaviors.Add("UndoRedo", new UndoRedoRegionBehavior(regionTarget));
            }
        }
    }
}
