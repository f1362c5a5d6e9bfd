// Stand-in for Prism (the outside WPF composition library), written for this project:
// adapters that turn a control into a region and show the region's views in it, and the
// control-type-to-adapter mappings.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Prism.Regions.Behaviors;

namespace Prism.Regions
{
    /// <summary>Adapters by control type; a control gets the adapter of its nearest mapped base type.</summary>
    public class RegionAdapterMappings
    {
        private readonly Dictionary<Type, IRegionAdapter> mappings = new Dictionary<Type, IRegionAdapter>();

        public void RegisterMapping(Type controlType, IRegionAdapter adapter)
        {
            if (controlType == null) throw new ArgumentNullException(nameof(controlType));
            if (adapter == null) throw new ArgumentNullException(nameof(adapter));
            if (mappings.ContainsKey(controlType))
                throw new InvalidOperationException("A region adapter is already mapped to " + controlType.FullName + ".");
            mappings.Add(controlType, adapter);
        }

        public IRegionAdapter GetMapping(Type controlType)
        {
            if (controlType == null) throw new ArgumentNullException(nameof(controlType));
            for (Type type = controlType; type != null; type = type.BaseType)
            {
                IRegionAdapter adapter;
                if (mappings.TryGetValue(type, out adapter)) return adapter;
            }
            throw new KeyNotFoundException("No region adapter is mapped to " + controlType.FullName + " or its base types.");
        }
    }

    public abstract class RegionAdapterBase<T> : IRegionAdapter where T : class
    {
        protected RegionAdapterBase(IRegionBehaviorFactory regionBehaviorFactory)
        {
            RegionBehaviorFactory = regionBehaviorFactory;
        }

        protected IRegionBehaviorFactory RegionBehaviorFactory { get; }

        /// <summary>
        /// Creates the region, names it, adapts the control, attaches the behaviors, and last the
        /// registration behavior: the region joins its region manager (and gets its registered
        /// views) only when every other behavior listens.
        /// </summary>
        public IRegion Initialize(T regionTarget, string regionName)
        {
            if (regionTarget == null) throw new ArgumentNullException(nameof(regionTarget));
            if (regionName == null) throw new ArgumentNullException(nameof(regionName));

            IRegion region = CreateRegion();
            region.Name = regionName;
            Adapt(region, regionTarget);
            AttachBehaviors(region, regionTarget);

            // Registration is attached after every other behavior here, while Prism attaches the
            // factory's behaviors in the order they were added to the factory, registration among
            // them.
            string key = RegionManagerRegistrationBehavior.BehaviorKey;
            if (!region.Behaviors.ContainsKey(key))
            {
                IRegionBehavior registration = RegionBehaviorFactory != null && RegionBehaviorFactory.ContainsKey(key)
                    ? RegionBehaviorFactory.CreateFromKey(key)
                    : new RegionManagerRegistrationBehavior();
                region.Behaviors.Add(key, WithHost(registration, regionTarget));
            }
            return region;
        }

        IRegion IRegionAdapter.Initialize(object regionTarget, string regionName)
        {
            T target = regionTarget as T;
            if (target == null)
                throw new ArgumentException("The adapter works on " + typeof(T).FullName + ", not on " + (regionTarget == null ? "null" : regionTarget.GetType().FullName) + ".", nameof(regionTarget));
            return Initialize(target, regionName);
        }

        /// <summary>Adds the factory's behaviors (registration excepted, it comes last).</summary>
        protected virtual void AttachBehaviors(IRegion region, T regionTarget)
        {
            if (RegionBehaviorFactory == null) return;
            foreach (string key in RegionBehaviorFactory)
            {
                if (key == RegionManagerRegistrationBehavior.BehaviorKey || region.Behaviors.ContainsKey(key)) continue;
                region.Behaviors.Add(key, WithHost(RegionBehaviorFactory.CreateFromKey(key), regionTarget));
            }
        }

        protected abstract void Adapt(IRegion region, T regionTarget);

        protected abstract IRegion CreateRegion();

        private static IRegionBehavior WithHost(IRegionBehavior behavior, T regionTarget)
        {
            var hostAware = behavior as IHostAwareRegionBehavior;
            if (hostAware != null) hostAware.HostControl = regionTarget as DependencyObject;
            return behavior;
        }
    }

    /// <summary>The active view is the control's Content; the first view added becomes active.</summary>
    public class ContentControlRegionAdapter : RegionAdapterBase<ContentControl>
    {
        public ContentControlRegionAdapter(IRegionBehaviorFactory regionBehaviorFactory)
            : base(regionBehaviorFactory)
        {
        }

        protected override void Adapt(IRegion region, ContentControl regionTarget)
        {
            // Any Content the control already has is overwritten here; Prism's adapter throws an
            // InvalidOperationException when the control has Content or a Content binding.
            region.ActiveViews.CollectionChanged += (sender, e) => regionTarget.Content = region.ActiveViews.FirstOrDefault();
            region.Views.CollectionChanged += (sender, e) =>
            {
                if (e.Action == NotifyCollectionChangedAction.Add && !region.ActiveViews.Any())
                    region.Activate(e.NewItems[0]);
            };
        }

        protected override IRegion CreateRegion()
        {
            return new SingleActiveRegion();
        }
    }

    /// <summary>The control's items are the region's views; items declared in the control join the region.</summary>
    public class ItemsControlRegionAdapter : RegionAdapterBase<ItemsControl>
    {
        public ItemsControlRegionAdapter(IRegionBehaviorFactory regionBehaviorFactory)
            : base(regionBehaviorFactory)
        {
        }

        protected override void Adapt(IRegion region, ItemsControl regionTarget)
        {
            // An ItemsSource that is already set is replaced here; Prism's adapter throws an
            // InvalidOperationException when ItemsSource is set or bound.
            if (regionTarget.ItemsSource == null && regionTarget.Items.Count > 0)
            {
                object[] declared = regionTarget.Items.Cast<object>().ToArray();
                regionTarget.Items.Clear();
                foreach (object item in declared) region.Add(item);
            }
            regionTarget.ItemsSource = region.Views;
        }

        protected override IRegion CreateRegion()
        {
            return new AllActiveRegion();
        }
    }

    /// <summary>The control's items are the views and its selection is the active view, both ways.</summary>
    public class SelectorRegionAdapter : RegionAdapterBase<Selector>
    {
        public SelectorRegionAdapter(IRegionBehaviorFactory regionBehaviorFactory)
            : base(regionBehaviorFactory)
        {
        }

        protected override void Adapt(IRegion region, Selector regionTarget)
        {
            // As with the items control, an ItemsSource that is already set is replaced, where
            // Prism throws an InvalidOperationException.
            regionTarget.ItemsSource = region.Views;

            region.ActiveViews.CollectionChanged += (sender, e) =>
            {
                if (e.Action == NotifyCollectionChangedAction.Add)
                    regionTarget.SelectedItem = e.NewItems[e.NewItems.Count - 1];
                else if (!region.ActiveViews.Contains(regionTarget.SelectedItem))
                    regionTarget.SelectedItem = region.ActiveViews.LastOrDefault();
            };

            regionTarget.SelectionChanged += (sender, e) =>
            {
                // Selection events of nested selectors bubble up to this one.
                if (e.OriginalSource != regionTarget) return;

                if (!(region is AllActiveRegion))
                {
                    foreach (object item in e.RemovedItems)
                    {
                        if (region.ActiveViews.Contains(item)) region.Deactivate(item);
                    }
                }
                foreach (object item in e.AddedItems)
                {
                    if (region.Views.Contains(item) && !region.ActiveViews.Contains(item)) region.Activate(item);
                }
            };
        }

        protected override IRegion CreateRegion()
        {
            // Prism's SelectorRegionAdapter creates a plain Region, in which several views can be
            // active; here selecting one view deactivates the other.
            return new SingleActiveRegion();
        }
    }
}
