/*
 * Builds a dictionary from resource key to the manager that serves it, once, in the constructor,
 * from the mappings the configuration creates. Lookups go through the indexer, which only reads
 * the dictionary. Disposal disposes each stored manager, including those wrapped in a combined
 * manager, and then empties the dictionary.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using ALVATRO.ToolPattern.ComponentModel;

namespace ALVATRO.ToolPattern.Resources
{
    /// <summary>
    /// Serves the resource managers of the mappings that a <see cref="IResourceConfiguration"/> creates; a key
    /// mapped more than once gets one manager that asks the mapped managers in their order.
    /// </summary>
    public class ResourceProvider : DisposableBase, IResourceProvider
    {
        private readonly IDictionary<string, IResourceManager> managers = new Dictionary<string, IResourceManager>();

        public ResourceProvider(IResourceConfiguration configuration)
        {
            Requires.NotNull(configuration, "configuration");

            // GroupBy keeps keys in the order they first appear and keeps each group's mappings in
            // configuration order, and that order decides which manager answers first.
            foreach (IGrouping<string, ResourceMapping> mappings in configuration.CreateResourceMappings().GroupBy(m => m.Key))
            {
                List<IResourceManager> keyManagers = mappings.Select(m => m.ResourceManager).ToList();
                // A key mapped once keeps its own manager; a key mapped to A and then B gets a
                // combined manager over [A, B].
                managers[mappings.Key] = keyManagers.Count == 1 ? keyManagers[0] : new CombinedResourceManager(keyManagers);
            }
        }

        public IEnumerable<string> Keys
        {
            get { return managers.Keys; }
        }

        public IResourceManager this[string key]
        {
            get
            {
                Requires.NotNullOrEmpty(key, "key");

                IResourceManager manager;
                // A null or empty key is rejected above; a key that no mapping names throws a
                // key-not-found exception instead of returning null.
                if (!managers.TryGetValue(key, out manager))
                {
                    throw ExceptionBuilder.KeyNotFound(key);
                }

                return manager;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // A combined manager disposes the managers it wraps, and clearing afterwards
                // leaves Keys empty.
                foreach (IResourceManager manager in managers.Values)
                {
                    manager.Dispose();
                }

                managers.Clear();
            }
        }

        /// <summary>
        /// The managers of one key: the first that holds a name answers.
        /// </summary>
        private class CombinedResourceManager : IResourceManager
        {
            private readonly IList<IResourceManager> managers;

            internal CombinedResourceManager(IList<IResourceManager> managers)
            {
                this.managers = managers;
            }

            public object GetObject(string name, CultureInfo culture)
            {
                // Select is lazy, so managers after the first one that returns a non-null value
                // are not asked; if every manager returns null, the result is null.
                return managers.Select(m => m.GetObject(name, culture)).FirstOrDefault(value => value != null);
            }

            public string GetString(string name, CultureInfo culture)
            {
                return managers.Select(m => m.GetString(name, culture)).FirstOrDefault(value => value != null);
            }

            public void Dispose()
            {
                foreach (IResourceManager manager in managers)
                {
                    manager.Dispose();
                }
            }
        }
    }
}
