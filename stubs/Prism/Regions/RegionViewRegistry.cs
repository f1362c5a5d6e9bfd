// Stand-in for Prism (the outside WPF composition library), written for this project:
// views registered by region name, created when a region of that name is populated.
using System;
using System.Collections.Generic;
using System.Linq;
using CommonServiceLocator;

namespace Prism.Regions
{
    public class ViewRegisteredEventArgs : EventArgs
    {
        public ViewRegisteredEventArgs(string regionName, Func<object> getViewDelegate)
        {
            RegionName = regionName;
            GetView = getViewDelegate;
        }

        public string RegionName { get; }

        public Func<object> GetView { get; }
    }

    public class RegionViewRegistry : IRegionViewRegistry
    {
        private readonly IServiceLocator serviceLocator;
        private readonly List<KeyValuePair<string, Func<object>>> registrations = new List<KeyValuePair<string, Func<object>>>();

        public RegionViewRegistry(IServiceLocator serviceLocator)
        {
            if (serviceLocator == null) throw new ArgumentNullException(nameof(serviceLocator));
            this.serviceLocator = serviceLocator;
        }

        /// <summary>Raised for each registration, so regions that already exist add the view.</summary>
        public event EventHandler<ViewRegisteredEventArgs> ContentRegistered;

        /// <summary>New views (or whatever the delegates return) for the region, in registration order.</summary>
        public IEnumerable<object> GetContents(string regionName)
        {
            return registrations.Where(pair => pair.Key == regionName).Select(pair => pair.Value()).ToList();
        }

        public void RegisterViewWithRegion(string regionName, Type viewType)
        {
            if (viewType == null) throw new ArgumentNullException(nameof(viewType));
            RegisterViewWithRegion(regionName, () => serviceLocator.GetInstance(viewType));
        }

        public void RegisterViewWithRegion(string regionName, Func<object> getContentDelegate)
        {
            if (regionName == null) throw new ArgumentNullException(nameof(regionName));
            if (getContentDelegate == null) throw new ArgumentNullException(nameof(getContentDelegate));
            registrations.Add(new KeyValuePair<string, Func<object>>(regionName, getContentDelegate));
            ContentRegistered?.Invoke(this, new ViewRegisteredEventArgs(regionName, getContentDelegate));
        }
    }
}
