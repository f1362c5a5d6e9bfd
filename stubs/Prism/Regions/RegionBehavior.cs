// Stand-in for Prism (the outside WPF composition library), written for this project:
// region behaviors, the per-region behavior collection and the factory of default behaviors.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using CommonServiceLocator;

namespace Prism.Regions
{
    public abstract class RegionBehavior : IRegionBehavior
    {
        private IRegion region;
        /// <summary>
        /// This flag is private here; Prism's RegionBehavior exposes it as a public IsAttached
        /// property.
        /// </summary>
        private bool attached;

        /// <summary>The region the behavior works on; fixed once attached.</summary>
        public IRegion Region
        {
            get { return region; }
            set
            {
                if (attached) throw new InvalidOperationException("The behavior is attached; its region cannot change.");
                region = value;
            }
        }

        public void Attach()
        {
            if (region == null) throw new InvalidOperationException("Set Region before attaching the behavior.");
            attached = true;
            OnAttach();
        }

        protected abstract void OnAttach();
    }

    /// <summary>Adding a behavior attaches it to the region at once.</summary>
    internal sealed class RegionBehaviorCollection : IRegionBehaviorCollection
    {
        private readonly IRegion region;
        private readonly List<KeyValuePair<string, IRegionBehavior>> behaviors = new List<KeyValuePair<string, IRegionBehavior>>();

        internal RegionBehaviorCollection(IRegion region)
        {
            this.region = region;
        }

        public IRegionBehavior this[string key]
        {
            get
            {
                foreach (var pair in behaviors)
                {
                    if (pair.Key == key) return pair.Value;
                }
                throw new KeyNotFoundException("Region '" + region.Name + "' has no behavior '" + key + "'.");
            }
        }

        public void Add(string key, IRegionBehavior regionBehavior)
        {
            if (key == null) throw new ArgumentNullException(nameof(key));
            if (regionBehavior == null) throw new ArgumentNullException(nameof(regionBehavior));
            if (ContainsKey(key))
                throw new ArgumentException("Region '" + region.Name + "' already has a behavior '" + key + "'.", nameof(key));

            behaviors.Add(new KeyValuePair<string, IRegionBehavior>(key, regionBehavior));
            regionBehavior.Region = region;
            regionBehavior.Attach();
        }

        public bool ContainsKey(string key)
        {
            return behaviors.Any(pair => pair.Key == key);
        }

        public IEnumerator<KeyValuePair<string, IRegionBehavior>> GetEnumerator()
        {
            return behaviors.ToList().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>Behavior types by key; each region gets new instances resolved through the service locator.</summary>
    public class RegionBehaviorFactory : IRegionBehaviorFactory
    {
        private readonly IServiceLocator serviceLocator;
        private readonly List<KeyValuePair<string, Type>> types = new List<KeyValuePair<string, Type>>();

        public RegionBehaviorFactory(IServiceLocator serviceLocator)
        {
            if (serviceLocator == null) throw new ArgumentNullException(nameof(serviceLocator));
            this.serviceLocator = serviceLocator;
        }

        public void AddIfMissing(string behaviorKey, Type behaviorType)
        {
            if (behaviorKey == null) throw new ArgumentNullException(nameof(behaviorKey));
            if (behaviorType == null) throw new ArgumentNullException(nameof(behaviorType));
            if (!typeof(IRegionBehavior).IsAssignableFrom(behaviorType))
                throw new ArgumentException(behaviorType.FullName + " is no IRegionBehavior.", nameof(behaviorType));

            if (!ContainsKey(behaviorKey))
                types.Add(new KeyValuePair<string, Type>(behaviorKey, behaviorType));
        }

        public bool ContainsKey(string behaviorKey)
        {
            return types.Any(pair => pair.Key == behaviorKey);
        }

        public IRegionBehavior CreateFromKey(string key)
        {
            foreach (var pair in types)
            {
                if (pair.Key == key) return (IRegionBehavior)serviceLocator.GetInstance(pair.Value);
            }
            throw new ArgumentException("No region behavior is registered under '" + key + "'.", nameof(key));
        }

        public IEnumerator<string> GetEnumerator()
        {
            return types.Select(pair => pair.Key).ToList().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
