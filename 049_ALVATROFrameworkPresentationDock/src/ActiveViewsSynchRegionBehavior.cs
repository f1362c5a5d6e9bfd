using System.Collections;
using System.Collections.Specialized;
using Prism.Regions;
using ALVATRO.ToolPattern.Presentation;

namespace ALVATRO.Framework.Presentation.Docking
{
    /// <summary>
    /// Keeps the IsActive state of the region's views that are <see cref="IActiveAware"/> in step
    /// with the region's active views: a view entering them is set active, a view leaving them
    /// inactive.
    /// </summary>
    public class ActiveViewsSynchRegionBehavior : RegionBehavior
    {
        internal const string BehaviorKey = "ActiveViewsSynch";

        protected override void OnAttach()
        {
            Region.ActiveViews.CollectionChanged += OnActiveViewsChanged;
        }

        private static void OnActiveViewsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
                SetIsActive(e.OldItems, false);
            if (e.NewItems != null)
                SetIsActive(e.NewItems, true);
        }

        private static void SetIsActive(IList views, bool isActive)
        {
            foreach (object view in views)
            {
                IActiveAware aware = view as IActiveAware;
                if (aware != null && aware.IsActive != isActive)
                    aware.IsActive = isActive;
            }
        }
    }
}
