using System.Collections;
using System.Collections.Specialized;
using System.Windows;
using Prism.Regions;

namespace ALVATRO.ToolPattern.Presentation.ViewModels
{
    /// <summary>
    /// Tells each view put into or taken out of a region, or the view model behind it (its DataContext), that it
    /// was added to or removed from the region, when it is <see cref="IRegionAware"/>.
    /// </summary>
    public class RegionAwareRegionBehavior : RegionBehavior
    {
        protected override void OnAttach()
        {
            Region.Views.CollectionChanged += OnViewsChanged;
        }

        private void OnViewsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
            {
                Notify(e.OldItems, false);
            }
            if (e.NewItems != null)
            {
                Notify(e.NewItems, true);
            }
        }

        private void Notify(IList views, bool added)
        {
            foreach (object view in views)
            {
                var aware = view as IRegionAware;
                Notify(aware, added);

                var element = view as FrameworkElement;
                var dataAware = element != null ? element.DataContext as IRegionAware : null;
                if (dataAware != null && !ReferenceEquals(dataAware, aware))
                {
                    Notify(dataAware, added);
                }
            }
        }

        private void Notify(IRegionAware aware, bool added)
        {
            if (aware == null)
            {
                return;
            }

            if (added)
            {
                aware.Added(Region.Name);
            }
            else
            {
                aware.Removed(Region.Name);
            }
        }
    }
}
