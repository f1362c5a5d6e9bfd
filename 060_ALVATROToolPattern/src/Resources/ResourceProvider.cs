using System.Collections.Generic;
using System.Linq;

namespace ALVATRO.ToolPattern.Resources
{
    /// <summary>
    /// Provides the resource managers of the mappings a resource configuration creates, by key.
    /// The mappings are created once, when the provider is built; disposing the provider disposes
    /// the managers.
    /// </summary>
    public class ResourceProvider : IResourceProvider
    {
        private readonly Dictionary<string, IResourceManager> managers = new Dictionary<string, IResourceManager>();

        public ResourceProvider(IResourceConfiguration configuration)
        {
            Requires.NotNull(configuration, "configuration");

            foreach (ResourceMapping mapping in configuration.CreateResourceMappings())
            {
                // A key given twice is a configuration error; Add throws on it.
                managers.Add(mapping.Key, mapping.ResourceManager);
            }
        }

        public IEnumerable<string> Keys
        {
            get { return managers.Keys.ToArray(); }
        }

        /// <summary>
        /// Gets the resource manager mapped to <paramref name="key"/>; an unknown key throws.
        /// </summary>
        public IResourceManager this[string key]
        {
            get
            {
                Requires.NotNullOrEmpty(key, "key");

                IResourceManager manager;
                if (!managers.TryGetValue(key, out manager))
                {
                    throw new KeyNotFoundException(key);
                }

                return manager;
            }
        }

        public void Dispose()
        {
            foreach (IResourceManager manager in managers.Values)
            {
                manager.Dispose();
            }

            managers.Clear();
        }
    }
}
