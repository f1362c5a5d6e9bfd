// Stand-in for Prism (the outside WPF composition library), written for this project:
// the default region behaviors the workbench registers by key (064 DefaultBootstrap).
using System;
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows;

namespace Prism.Regions.Behaviors
{
    /// <summary>Joins the region to the region manager set on its host or the nearest ancestor,
    /// now or, if none is found yet, when the host loads or some region manager's Regions are read.</summary>
    public class RegionManagerRegistrationBehavior : RegionBehavior, IHostAwareRegionBehavior
    {
        public const string BehaviorKey = "RegionManagerRegistration";

        public DependencyObject HostControl { get; set; }

        /// <summary>
        /// Prism's behavior waits until the region has a Name and moves the region when its host
        /// joins another region manager; this one skips the Name check and registers only once.
        /// </summary>
        protected override void OnAttach()
        {
            if (TryRegister()) return;

            RegionManager.Defer(this);
            var element = HostControl as FrameworkElement;
            if (element != null) element.Loaded += OnHostLoaded;
        }

        /// <summary>True once the region has a region manager (or there is no host to find one from).</summary>
        internal bool TryRegister()
        {
            if (Region.RegionManager != null || HostControl == null) return true;

            IRegionManager manager = RegionManager.FindRegionManager(HostControl);
            if (manager == null) return false;

            manager.Regions.Add(Region);
            return true;
        }

        private void OnHostLoaded(object sender, RoutedEventArgs e)
        {
            if (TryRegister()) ((FrameworkElement)sender).Loaded -= OnHostLoaded;
        }
    }

    /// <summary>Adds the views registered for the region's name (IRegionViewRegistry) once the
    /// region has joined a region manager, and those registered later.</summary>
    public class AutoPopulateRegionBehavior : RegionBehavior
    {
        public const string BehaviorKey = "AutoPopulate";

        private readonly IRegionViewRegistry regionViewRegistry;
        private bool populated;

        public AutoPopulateRegionBehavior(IRegionViewRegistry regionViewRegistry)
        {
            if (regionViewRegistry == null) throw new ArgumentNullException(nameof(regionViewRegistry));
            this.regionViewRegistry = regionViewRegistry;
        }

        /// <summary>
        /// Prism starts populating as soon as the region has a Name; this stub waits for the region
        /// to join a region manager instead.
        /// </summary>
        protected override void OnAttach()
        {
            regionViewRegistry.ContentRegistered += OnContentRegistered;
            if (Region.RegionManager != null)
                Populate();
            else
                Region.PropertyChanged += OnRegionPropertyChanged;
        }

        private void OnRegionPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "RegionManager" && Region.RegionManager != null)
            {
                Region.PropertyChanged -= OnRegionPropertyChanged;
                Populate();
            }
        }

        private void Populate()
        {
            populated = true;
            foreach (object view in regionViewRegistry.GetContents(Region.Name))
            {
                if (!Region.Views.Contains(view)) Region.Add(view);
            }
        }

        private void OnContentRegistered(object sender, ViewRegisteredEventArgs e)
        {
            if (populated && e.RegionName == Region.Name)
            {
                object view = e.GetView();
                if (!Region.Views.Contains(view)) Region.Add(view);
            }
        }
    }

    /// <summary>Sets IsActive on views (or their DataContext) that are IActiveAware as they enter
    /// or leave the region's active views.</summary>
    public class RegionActiveAwareBehavior : RegionBehavior
    {
        public const string BehaviorKey = "ActiveAware";

        /// <summary>
        /// Prism also keeps views marked with SyncActiveState in step with the region's Views; this
        /// stub follows ActiveViews only.
        /// </summary>
        protected override void OnAttach()
        {
            Region.ActiveViews.CollectionChanged += OnActiveViewsChanged;
        }

        private void OnActiveViewsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null) SetIsActive(e.OldItems, false);
            if (e.NewItems != null) SetIsActive(e.NewItems, true);
        }

        private static void SetIsActive(IList views, bool isActive)
        {
            foreach (object view in views)
            {
                var aware = view as IActiveAware;
                if (aware != null) aware.IsActive = isActive;

                var element = view as FrameworkElement;
                var dataAware = element != null ? element.DataContext as IActiveAware : null;
                if (dataAware != null && !ReferenceEquals(dataAware, aware)) dataAware.IsActive = isActive;
            }
        }
    }

    /// <summary>Keeps the region's Context and the host's RegionManager.RegionContext equal, both ways.</summary>
    public class SyncRegionContextWithHostBehavior : RegionBehavior, IHostAwareRegionBehavior
    {
        public const string BehaviorKey = "SyncRegionContextWithHost";

        public DependencyObject HostControl { get; set; }

        protected override void OnAttach()
        {
            if (HostControl == null) return;
            if (HostControl.ReadLocalValue(RegionManager.RegionContextProperty) != DependencyProperty.UnsetValue)
                PullFromHost();
            else if (Region.Context != null)
                RegionManager.SetRegionContext(HostControl, Region.Context);
            Region.PropertyChanged += OnRegionPropertyChanged;
        }

        /// <summary>
        /// Prism also copies later changes of the host's RegionContext into the region; here they
        /// arrive only when PullFromHost is called.
        /// </summary>
        internal void PullFromHost()
        {
            if (Region != null && HostControl != null)
                Region.Context = RegionManager.GetRegionContext(HostControl);
        }

        private void OnRegionPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Context" && !Equals(RegionManager.GetRegionContext(HostControl), Region.Context))
                RegionManager.SetRegionContext(HostControl, Region.Context);
        }
    }

    /// <summary>Gives each view that is a DependencyObject the region's Context (RegionContext.Context).</summary>
    public class BindRegionContextToDependencyObjectBehavior : RegionBehavior
    {
        public const string BehaviorKey = "ContextToDependencyObject";

        /// <summary>
        /// Prism also writes a view's own context change back to the region's Context; this stub
        /// copies only from the region to its views.
        /// </summary>
        protected override void OnAttach()
        {
            Region.Views.CollectionChanged += OnViewsChanged;
            Region.PropertyChanged += OnRegionPropertyChanged;
            foreach (object view in Region.Views) SetContext(view, Region.Context);
        }

        private void OnViewsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
            {
                foreach (object view in e.OldItems)
                {
                    var element = view as DependencyObject;
                    if (element != null) element.ClearValue(RegionContext.ContextProperty);
                }
            }
            if (e.NewItems != null)
            {
                foreach (object view in e.NewItems) SetContext(view, Region.Context);
            }
        }

        private void OnRegionPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Context")
            {
                foreach (object view in Region.Views) SetContext(view, Region.Context);
            }
        }

        private static void SetContext(object view, object context)
        {
            var element = view as DependencyObject;
            if (element != null) RegionContext.SetContext(element, context);
        }
    }
}
