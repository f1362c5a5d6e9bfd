// Stand-in for Prism (the outside WPF composition library), written for this project:
// a region holds views in order (or sorted by SortComparison) and keeps the active ones apart.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;

namespace Prism.Regions
{
    public class Region : IRegion
    {
        private readonly ObservableCollection<object> views = new ObservableCollection<object>();
        private readonly ObservableCollection<object> activeViews = new ObservableCollection<object>();
        private readonly Dictionary<object, string> names = new Dictionary<object, string>();
        private string name;
        private object context;
        private IRegionManager regionManager;
        /// <summary>
        /// Starts null, so views keep the order in which they were added; Prism's Region starts
        /// with a default comparison that orders views by their ViewSortHint attribute.
        /// </summary>
        private Comparison<object> sortComparison;

        public Region()
        {
            Views = new ViewsCollection(views);
            ActiveViews = new ViewsCollection(activeViews);
            Behaviors = new RegionBehaviorCollection(this);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>Set once, by the adapter that creates the region.</summary>
        public string Name
        {
            get { return name; }
            set
            {
                if (name != null && name != value)
                    throw new InvalidOperationException("The region is already named '" + name + "'; a region's name cannot change.");
                name = value;
                OnPropertyChanged("Name");
            }
        }

        public object Context
        {
            get { return context; }
            set
            {
                if (Equals(context, value)) return;
                context = value;
                OnPropertyChanged("Context");
            }
        }

        /// <summary>Set when the region is added to a region manager's Regions.</summary>
        public IRegionManager RegionManager
        {
            get { return regionManager; }
            set
            {
                if (ReferenceEquals(regionManager, value)) return;
                regionManager = value;
                OnPropertyChanged("RegionManager");
            }
        }

        public IViewsCollection Views { get; }

        public IViewsCollection ActiveViews { get; }

        public IRegionBehaviorCollection Behaviors { get; }

        /// <summary>Orders Views; null keeps the order in which views were added.</summary>
        public Comparison<object> SortComparison
        {
            get { return sortComparison; }
            set
            {
                sortComparison = value;
                Sort();
            }
        }

        public IRegionManager Add(object view)
        {
            return Add(view, null, false);
        }

        public IRegionManager Add(object view, string viewName)
        {
            return Add(view, viewName, false);
        }

        /// <summary>
        /// Adds the view (at its sorted place). With createRegionManagerScope a new region manager is
        /// set on the view (if it is a DependencyObject) and returned, so its inner regions stay apart.
        /// </summary>
        public virtual IRegionManager Add(object view, string viewName, bool createRegionManagerScope)
        {
            if (view == null) throw new ArgumentNullException(nameof(view));
            if (views.Contains(view))
                throw new InvalidOperationException("The view is already in region '" + Name + "'.");
            if (!string.IsNullOrEmpty(viewName))
            {
                if (GetView(viewName) != null)
                    throw new InvalidOperationException("Region '" + Name + "' already holds a view named '" + viewName + "'.");
                names[view] = viewName;
            }

            IRegionManager manager = RegionManager;
            if (createRegionManagerScope)
            {
                manager = manager != null ? manager.CreateRegionManager() : new RegionManager();
                var element = view as DependencyObject;
                if (element != null)
                    Prism.Regions.RegionManager.SetRegionManager(element, manager);
            }

            views.Insert(IndexFor(view), view);
            return manager;
        }

        public virtual void Remove(object view)
        {
            if (!views.Contains(view))
                throw new ArgumentException("The view is not in region '" + Name + "'.", nameof(view));
            activeViews.Remove(view);
            names.Remove(view);
            views.Remove(view);
        }

        public virtual void Activate(object view)
        {
            if (!views.Contains(view))
                throw new ArgumentException("The view is not in region '" + Name + "'.", nameof(view));
            if (!activeViews.Contains(view))
                activeViews.Add(view);
        }

        public virtual void Deactivate(object view)
        {
            // A view that is not in the region is ignored here, while Prism's Region throws an
            // ArgumentException for it.
            activeViews.Remove(view);
        }

        public object GetView(string viewName)
        {
            return names.Where(pair => pair.Value == viewName).Select(pair => pair.Key).FirstOrDefault();
        }

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        private int IndexFor(object view)
        {
            if (sortComparison != null)
            {
                for (int i = 0; i < views.Count; i++)
                {
                    if (sortComparison(views[i], view) > 0) return i;
                }
            }
            return views.Count;
        }

        /// <summary>Stable re-sort by moves, so bound controls keep their items.</summary>
        private void Sort()
        {
            if (sortComparison == null) return;
            var sorted = views.Select((view, index) => new { view, index }).ToList();
            sorted.Sort((x, y) =>
            {
                int result = sortComparison(x.view, y.view);
                return result != 0 ? result : x.index.CompareTo(y.index);
            });
            for (int i = 0; i < sorted.Count; i++)
            {
                int from = views.IndexOf(sorted[i].view);
                if (from != i) views.Move(from, i);
            }
        }

        private sealed class ViewsCollection : ReadOnlyObservableCollection<object>, IViewsCollection
        {
            internal ViewsCollection(ObservableCollection<object> list) : base(list)
            {
            }
        }
    }

    /// <summary>At most one active view: activating one deactivates the other.</summary>
    public class SingleActiveRegion : Region
    {
        public override void Activate(object view)
        {
            object current = ActiveViews.FirstOrDefault();
            if (current != null && !Equals(current, view) && Views.Contains(view))
                Deactivate(current);
            base.Activate(view);
        }
    }

    /// <summary>Every view is active from the moment it is added.</summary>
    public class AllActiveRegion : Region
    {
        public override IRegionManager Add(object view, string viewName, bool createRegionManagerScope)
        {
            IRegionManager manager = base.Add(view, viewName, createRegionManagerScope);
            Activate(view);
            return manager;
        }

        public override void Deactivate(object view)
        {
            throw new InvalidOperationException("Views of an all-active region cannot be deactivated.");
        }
    }
}
