// Stand-in for Prism (the outside WPF composition library), written for this project:
// the region manager, its attached properties, and the creation of regions on the controls that
// name one (through the adapter mapped to the control's type, via the service locator).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using System.Windows.Threading;
using CommonServiceLocator;
using Prism.Regions.Behaviors;

namespace Prism.Regions
{
    public class RegionManager : IRegionManager
    {
        /// <summary>Names the region that the control hosts; the region is created when the control
        /// loads or the next time some region manager's Regions are read.</summary>
        public static readonly DependencyProperty RegionNameProperty = DependencyProperty.RegisterAttached(
            "RegionName", typeof(string), typeof(RegionManager), new PropertyMetadata(OnRegionNameChanged));

        /// <summary>The region manager that regions of this element and its descendants join.</summary>
        public static readonly DependencyProperty RegionManagerProperty = DependencyProperty.RegisterAttached(
            "RegionManager", typeof(IRegionManager), typeof(RegionManager));

        /// <summary>The context of the region this control hosts (kept in step by SyncRegionContextWithHostBehavior).</summary>
        public static readonly DependencyProperty RegionContextProperty = DependencyProperty.RegisterAttached(
            "RegionContext", typeof(object), typeof(RegionManager), new PropertyMetadata(OnRegionContextChanged));

        // The region a control hosts (or Creating while its adapter runs).
        private static readonly DependencyProperty HostedRegionProperty = DependencyProperty.RegisterAttached(
            "HostedRegion", typeof(object), typeof(RegionManager));

        private static readonly object Creating = new object();

        // Hosts waiting for their region, and registration behaviors waiting for a region manager.
        private static readonly List<WeakReference> pending = new List<WeakReference>();

        [ThreadStatic]
        private static bool updating;

        private readonly RegionCollection regions;

        public RegionManager()
        {
            regions = new RegionCollection(this);
        }

        public IRegionCollection Regions
        {
            get { return regions; }
        }

        public static void SetRegionName(DependencyObject regionTarget, string regionName)
        {
            if (regionTarget == null) throw new ArgumentNullException(nameof(regionTarget));
            regionTarget.SetValue(RegionNameProperty, regionName);
        }

        public static string GetRegionName(DependencyObject regionTarget)
        {
            if (regionTarget == null) throw new ArgumentNullException(nameof(regionTarget));
            return (string)regionTarget.GetValue(RegionNameProperty);
        }

        public static void SetRegionManager(DependencyObject target, IRegionManager value)
        {
            if (target == null) throw new ArgumentNullException(nameof(target));
            target.SetValue(RegionManagerProperty, value);
        }

        public static IRegionManager GetRegionManager(DependencyObject target)
        {
            if (target == null) throw new ArgumentNullException(nameof(target));
            return (IRegionManager)target.GetValue(RegionManagerProperty);
        }

        public static void SetRegionContext(DependencyObject target, object value)
        {
            if (target == null) throw new ArgumentNullException(nameof(target));
            target.SetValue(RegionContextProperty, value);
        }

        public static object GetRegionContext(DependencyObject target)
        {
            if (target == null) throw new ArgumentNullException(nameof(target));
            return target.GetValue(RegionContextProperty);
        }

        public IRegionManager CreateRegionManager()
        {
            return new RegionManager();
        }

        public IRegionManager AddToRegion(string regionName, object view)
        {
            Regions[regionName].Add(view);
            return this;
        }

        /// <summary>The view is created (through the service locator) when a region of that name is populated.</summary>
        public IRegionManager RegisterViewWithRegion(string regionName, Type viewType)
        {
            ServiceLocator.Current.GetInstance<IRegionViewRegistry>().RegisterViewWithRegion(regionName, viewType);
            return this;
        }

        public IRegionManager RegisterViewWithRegion(string regionName, Func<object> getContentDelegate)
        {
            ServiceLocator.Current.GetInstance<IRegionViewRegistry>().RegisterViewWithRegion(regionName, getContentDelegate);
            return this;
        }

        public void RequestNavigate(string regionName, Uri source, Action<NavigationResult> navigationCallback)
        {
            RequestNavigate(regionName, source, navigationCallback, null);
        }

        public void RequestNavigate(string regionName, Uri source)
        {
            RequestNavigate(regionName, source, result => { }, null);
        }

        public void RequestNavigate(string regionName, string source, Action<NavigationResult> navigationCallback)
        {
            RequestNavigate(regionName, ToUri(source), navigationCallback, null);
        }

        public void RequestNavigate(string regionName, string source)
        {
            RequestNavigate(regionName, ToUri(source), result => { }, null);
        }

        public void RequestNavigate(string regionName, string target, Action<NavigationResult> navigationCallback, NavigationParameters navigationParameters)
        {
            RequestNavigate(regionName, ToUri(target), navigationCallback, navigationParameters);
        }

        public void RequestNavigate(string regionName, Uri target, NavigationParameters navigationParameters)
        {
            RequestNavigate(regionName, target, result => { }, navigationParameters);
        }

        public void RequestNavigate(string regionName, string target, NavigationParameters navigationParameters)
        {
            RequestNavigate(regionName, ToUri(target), result => { }, navigationParameters);
        }

        /// <summary>
        /// Shows the view named by the target's path in the region: a view of the region added under
        /// that name or whose type has that name, else the object the service locator resolves under
        /// that name, which is added. The view is activated and the outcome reported to the callback.
        /// </summary>
        public void RequestNavigate(string regionName, Uri target, Action<NavigationResult> navigationCallback, NavigationParameters navigationParameters)
        {
            if (navigationCallback == null) throw new ArgumentNullException(nameof(navigationCallback));

            NavigationResult result;
            try
            {
                if (target == null) throw new ArgumentNullException(nameof(target));
                // An unknown region name reaches the callback as a failed result with the
                // ArgumentException as Error; Prism reports it as a false result with no error.
                if (!Regions.ContainsRegionWithName(regionName))
                    throw new ArgumentException("The region manager does not contain the region '" + regionName + "'.", nameof(regionName));

                IRegion region = Regions[regionName];
                string viewName = ViewName(target);
                // Here neither the view nor its DataContext is asked or told about the navigation,
                // navigationParameters goes unused and no journal is kept, unlike Prism, which
                // calls INavigationAware and IConfirmNavigationRequest members and records the
                // entry.
                object view = region.GetView(viewName)
                    ?? region.Views.FirstOrDefault(v => v.GetType().Name == viewName || v.GetType().FullName == viewName);
                if (view == null)
                {
                    view = ServiceLocator.Current.GetInstance<object>(viewName);
                    if (!region.Views.Contains(view)) region.Add(view, viewName);
                }
                region.Activate(view);
                result = new NavigationResult(true);
            }
            catch (Exception error)
            {
                result = new NavigationResult(error);
            }
            navigationCallback(result);
        }

        private static Uri ToUri(string source)
        {
            if (source == null) throw new ArgumentNullException(nameof(source));
            return new Uri(source, UriKind.RelativeOrAbsolute);
        }

        /// <summary>The path of the target without query, fragment or slashes ("/Editor?id=3" names "Editor").</summary>
        private static string ViewName(Uri target)
        {
            string path = target.IsAbsoluteUri ? Uri.UnescapeDataString(target.AbsolutePath) : target.OriginalString;
            int end = path.IndexOfAny(new[] { '?', '#' });
            if (end >= 0) path = path.Substring(0, end);
            return path.Trim('/');
        }

        /// <summary>The first region manager set on the element or on one of its logical or visual ancestors.</summary>
        internal static IRegionManager FindRegionManager(DependencyObject element)
        {
            for (DependencyObject current = element; current != null; current = Parent(current))
            {
                var manager = current.GetValue(RegionManagerProperty) as IRegionManager;
                if (manager != null) return manager;
            }
            return null;
        }

        private static DependencyObject Parent(DependencyObject element)
        {
            DependencyObject parent = LogicalTreeHelper.GetParent(element);
            if (parent == null && (element is Visual || element is Visual3D))
                parent = VisualTreeHelper.GetParent(element);
            if (parent == null && element is FrameworkElement)
                parent = ((FrameworkElement)element).TemplatedParent;
            return parent;
        }

        /// <summary>Keeps the item (a host or a registration behavior) weakly until UpdateRegions completes it.</summary>
        internal static void Defer(object item)
        {
            lock (pending)
            {
                pending.Add(new WeakReference(item));
            }
        }

        /// <summary>Creates the pending regions and registers the pending ones with their region managers.</summary>
        internal static void UpdateRegions()
        {
            // Prism makes UpdateRegions public and raises a static UpdatingRegions event from it;
            // here it is internal, raises no event and works only through the pending list.
            if (updating) return;
            updating = true;
            try
            {
                WeakReference[] items;
                lock (pending)
                {
                    items = pending.ToArray();
                }
                foreach (WeakReference reference in items)
                {
                    bool done = true;
                    try
                    {
                        object item = reference.Target;
                        var host = item as DependencyObject;
                        var registration = item as RegionManagerRegistrationBehavior;
                        if (host != null)
                            done = !host.CheckAccess() ? false : TryCreateRegion(host);
                        else if (registration != null)
                            done = registration.HostControl != null && !registration.HostControl.CheckAccess() ? false : registration.TryRegister();
                    }
                    finally
                    {
                        if (done)
                        {
                            lock (pending)
                            {
                                pending.Remove(reference);
                            }
                        }
                    }
                }
            }
            finally
            {
                updating = false;
            }
        }

        private static void OnRegionNameChanged(DependencyObject element, DependencyPropertyChangedEventArgs e)
        {
            if (string.IsNullOrEmpty(e.NewValue as string) || DesignerProperties.GetIsInDesignMode(element)) return;

            var frameworkElement = element as FrameworkElement;
            if (frameworkElement != null && frameworkElement.IsLoaded && TryCreateRegion(element)) return;

            Defer(element);
            if (frameworkElement != null && !frameworkElement.IsLoaded)
                frameworkElement.Loaded += OnHostLoaded;
        }

        private static void OnHostLoaded(object sender, RoutedEventArgs e)
        {
            var element = (FrameworkElement)sender;
            element.Loaded -= OnHostLoaded;
            TryCreateRegion(element);
        }

        /// <summary>False while no service locator is set (the region is created later).</summary>
        private static bool TryCreateRegion(DependencyObject element)
        {
            string regionName = GetRegionName(element);
            if (string.IsNullOrEmpty(regionName) || element.GetValue(HostedRegionProperty) != null) return true;
            if (!ServiceLocator.IsLocationProviderSet) return false;

            IRegionAdapter adapter = ServiceLocator.Current.GetInstance<RegionAdapterMappings>().GetMapping(element.GetType());
            // Marked first, so a load or update during the adapter's work does not adapt the control twice.
            element.SetValue(HostedRegionProperty, Creating);
            try
            {
                element.SetValue(HostedRegionProperty, adapter.Initialize(element, regionName));
            }
            catch
            {
                element.ClearValue(HostedRegionProperty);
                throw;
            }
            return true;
        }

        private static void OnRegionContextChanged(DependencyObject element, DependencyPropertyChangedEventArgs e)
        {
            var region = element.GetValue(HostedRegionProperty) as IRegion;
            if (region != null && region.Behaviors.ContainsKey(SyncRegionContextWithHostBehavior.BehaviorKey))
            {
                var sync = region.Behaviors[SyncRegionContextWithHostBehavior.BehaviorKey] as SyncRegionContextWithHostBehavior;
                if (sync != null) sync.PullFromHost();
            }
        }

        /// <summary>Regions by name; reading it first completes pending regions.</summary>
        private sealed class RegionCollection : IRegionCollection
        {
            private readonly IRegionManager owner;
            private readonly List<IRegion> regions = new List<IRegion>();

            internal RegionCollection(IRegionManager owner)
            {
                this.owner = owner;
            }

            public IRegion this[string regionName]
            {
                get
                {
                    UpdateRegions();
                    IRegion region = Find(regionName);
                    if (region == null)
                        throw new KeyNotFoundException("The region manager does not contain the region '" + regionName + "'.");
                    return region;
                }
            }

            public void Add(IRegion region)
            {
                if (region == null) throw new ArgumentNullException(nameof(region));
                if (string.IsNullOrEmpty(region.Name))
                    throw new InvalidOperationException("A region without a name cannot join a region manager.");
                if (Find(region.Name) != null)
                    throw new ArgumentException("The region manager already contains a region '" + region.Name + "'.", nameof(region));
                // No collection-changed notification is raised on Add or Remove, which Prism's
                // region collection does.
                regions.Add(region);
                region.RegionManager = owner;
            }

            public bool Remove(string regionName)
            {
                IRegion region = Find(regionName);
                if (region == null) return false;
                regions.Remove(region);
                region.RegionManager = null;
                return true;
            }

            public bool ContainsRegionWithName(string regionName)
            {
                UpdateRegions();
                return Find(regionName) != null;
            }

            public IEnumerator<IRegion> GetEnumerator()
            {
                UpdateRegions();
                return regions.ToList().GetEnumerator();
            }

            IEnumerator IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }

            private IRegion Find(string regionName)
            {
                return regions.FirstOrDefault(region => region.Name == regionName);
            }
        }
    }
}
