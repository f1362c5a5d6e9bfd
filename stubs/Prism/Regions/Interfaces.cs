// Stand-in for Prism (the outside WPF composition library), written for this project:
// the region contracts the parts implement or call.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows;

namespace Prism.Regions
{
    /// <summary>Names regions and places views in them; ToolViewModel implements exactly these members.</summary>
    public interface IRegionManager
    {
        IRegionCollection Regions { get; }

        IRegionManager CreateRegionManager();

        IRegionManager AddToRegion(string regionName, object view);

        IRegionManager RegisterViewWithRegion(string regionName, Type viewType);

        IRegionManager RegisterViewWithRegion(string regionName, Func<object> getContentDelegate);

        void RequestNavigate(string regionName, Uri source, Action<NavigationResult> navigationCallback);

        void RequestNavigate(string regionName, Uri source);

        void RequestNavigate(string regionName, string source, Action<NavigationResult> navigationCallback);

        void RequestNavigate(string regionName, string source);

        void RequestNavigate(string regionName, Uri target, Action<NavigationResult> navigationCallback, NavigationParameters navigationParameters);

        void RequestNavigate(string regionName, string target, Action<NavigationResult> navigationCallback, NavigationParameters navigationParameters);

        void RequestNavigate(string regionName, Uri target, NavigationParameters navigationParameters);

        void RequestNavigate(string regionName, string target, NavigationParameters navigationParameters);
    }

    /// <summary>The regions known to one region manager, by name.</summary>
    public interface IRegionCollection : IEnumerable<IRegion>
    {
        /// <summary>
        /// Prism's IRegionCollection also raises collection-changed notifications, and this one has
        /// no such event.
        /// </summary>
        IRegion this[string regionName] { get; }

        void Add(IRegion region);

        bool Remove(string regionName);

        bool ContainsRegionWithName(string regionName);
    }

    /// <summary>
    /// IRegion here has no SortComparison and no navigation members, while Prism's IRegion declares
    /// SortComparison, a NavigationService and RequestNavigate, so code that needs those must cast
    /// to Region or go through the region manager.
    /// </summary>
    public interface IRegion : INotifyPropertyChanged
    {
        string Name { get; set; }

        object Context { get; set; }

        IRegionManager RegionManager { get; set; }

        IViewsCollection Views { get; }

        IViewsCollection ActiveViews { get; }

        IRegionBehaviorCollection Behaviors { get; }

        IRegionManager Add(object view);

        IRegionManager Add(object view, string viewName);

        IRegionManager Add(object view, string viewName, bool createRegionManagerScope);

        void Remove(object view);

        void Activate(object view);

        void Deactivate(object view);

        object GetView(string viewName);
    }

    public interface IViewsCollection : IEnumerable<object>, INotifyCollectionChanged
    {
        bool Contains(object value);
    }

    public interface IRegionBehavior
    {
        IRegion Region { get; set; }

        void Attach();
    }

    /// <summary>A behavior that needs the control hosting its region; the adapter sets HostControl before attaching.</summary>
    public interface IHostAwareRegionBehavior : IRegionBehavior
    {
        DependencyObject HostControl { get; set; }
    }

    public interface IRegionBehaviorCollection : IEnumerable<KeyValuePair<string, IRegionBehavior>>
    {
        IRegionBehavior this[string key] { get; }

        void Add(string key, IRegionBehavior regionBehavior);

        bool ContainsKey(string key);
    }

    /// <summary>The behaviors every adapted region gets, by key, in the order they were added.</summary>
    public interface IRegionBehaviorFactory : IEnumerable<string>
    {
        void AddIfMissing(string behaviorKey, Type behaviorType);

        bool ContainsKey(string behaviorKey);

        IRegionBehavior CreateFromKey(string key);
    }

    public interface IRegionAdapter
    {
        IRegion Initialize(object regionTarget, string regionName);
    }

    public interface IRegionViewRegistry
    {
        event EventHandler<ViewRegisteredEventArgs> ContentRegistered;

        IEnumerable<object> GetContents(string regionName);

        void RegisterViewWithRegion(string regionName, Type viewType);

        void RegisterViewWithRegion(string regionName, Func<object> getContentDelegate);
    }
}
