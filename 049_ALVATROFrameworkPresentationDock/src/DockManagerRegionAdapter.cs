/*
 * Connects a XamDockManager to a Prism region. CreateRegion supplies a DockManagerRegion. Adapt
 * initializes a workspace document service with the manager's Content and sets immediate
 * floating-window dragging. AttachBehaviors adds dock-specific region behaviors after the base
 * ones. Adapt and AttachBehaviors pick their locator the same way, preferring one attached to the
 * dock manager over the constructor's. The active-view synchronization and dock manager behaviors
 * are always added, and two more are added only when flags on the dock manager ask for them.
 */
namespace ALVATRO.Framework.Presentation.Docking
{
    using ALVATRO.ToolPattern;
    using ALVATRO.ToolPattern.Presentation;
    using ALVATRO.ToolPattern.Presentation.Docking;
    using ALVATRO.ToolPattern.Presentation.Regions;
    using ALVATRO.ToolPattern.Presentation.Shell;
    using ALVATRO.ToolPattern.Unity;
    using Infragistics.Windows.DockManager;
    using Microsoft.Practices.Prism.Regions;
    using Microsoft.Practices.ServiceLocation;
    using Microsoft.Practices.Unity;
    
    
    public class DockManagerRegionAdapter : RegionAdapterBase<XamDockManager>
    {
        
        /// <summary>
        /// Fallback locator, used whenever the dock manager carries no attached IServiceLocator.
        /// </summary>
        private readonly IServiceLocator serviceLocator;
        
        public DockManagerRegionAdapter(IRegionBehaviorFactory regionBehaviorFactory, IServiceLocator serviceLocator) : 
                base(regionBehaviorFactory)
        {
            Requires.NotNull(serviceLocator, "serviceLocator");
            this.serviceLocator = serviceLocator;
        }
        
        protected override void Adapt(IRegion region, XamDockManager regionTarget)
        {
            IServiceLocator locator = Attached<IServiceLocator>.GetValue(regionTarget) ?? this.serviceLocator;
            // An IWorkspaceDocumentService attached to the dock manager takes precedence over one
            // resolved from the locator.
            IWorkspaceDocumentService service = Attached<IWorkspaceDocumentService>.GetValue(regionTarget) ?? locator.GetInstance<IWorkspaceDocumentService>();
            service.Initialize(regionTarget.Content);
            regionTarget.FloatingWindowDragMode = FloatingWindowDragMode.Immediate;
        }
        
        protected override IRegion CreateRegion()
        {
            return new DockManagerRegion();
        }
        
        protected override void AttachBehaviors(IRegion region, XamDockManager regionTarget)
        {
            base.AttachBehaviors(region, regionTarget);
            IServiceLocator locator = Attached<IServiceLocator>.GetValue(regionTarget) ?? this.serviceLocator;
            region.Behaviors.Add("ActiveViewsSynch", new ActiveViewsSynchRegionBehavior());
            region.Behaviors.Add("DockManager", locator.With(regionTarget).GetInstance<DockManagerRegionBehavior>());
            // These optional behaviors depend on DockRegion flags read from the dock manager
            // itself, so each dock manager can turn them on separately.
            if (DockRegion.GetAllowContextualSwitch(regionTarget))
            {
                region.Behaviors.Add("NotifyContextualSwitch", locator.GetInstance<NotifyContextualSwitchRegionBehavior>());
            }
            if (DockRegion.GetUndoRedoSupport(regionTarget))
            {
                region.Behaviors.Add("UndoRedo", new UndoRedoRegionBehavior(regionTarget));
            }
        }
    }
}
