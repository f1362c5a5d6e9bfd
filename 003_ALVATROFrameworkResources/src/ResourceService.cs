using System.Collections.Generic;
using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.ComponentModel;
using ALVATRO.ToolPattern.Extensibility;
using ALVATRO.ToolPattern.Resources;

namespace ALVATRO.Framework.Resources
{
    /// <summary>
    /// Resource Service.
    /// </summary>
    /// <remarks>
    /// The service dynamically creates a map of resource keys to resource providers based on the 
    /// keys provided by the resource providers of the extension point injected in the constructor.
    /// </remarks>
    public class ResourceService : DisposableBase, IResourceService
    {
        private readonly IExtensionPoint<IResourceProvider> extensionPoint;
        private readonly IDictionary<string, IResourceProvider> providers = new Dictionary<string, IResourceProvider>();

        /// <summary>
        /// Initializes a new instance of the <see cref="ResourceService"/> class.
        /// </summary>
        /// <param name="extensionPoint">The extension point supplying the resource providers.</param>
        public ResourceService(IExtensionPoint<IResourceProvider> extensionPoint)
        {
            Requires.NotNull(extensionPoint, "extensionPoint");

            this.extensionPoint = extensionPoint;
            foreach (IResourceProvider provider in extensionPoint.Values)
            {
                this.AddProviderMappings(provider);
            }

            // Subscribing after the initial pass means recomposition only ever applies deltas on
            // top of the mappings built above.
            extensionPoint.Recomposed += this.ExtensionPointRecomposedEventHandler;
        }

        private void ExtensionPointRecomposedEventHandler(object sender, RecomposeEventArgs<IResourceProvider> e)
        {
            // Removals run before additions so a provider replaced within one recomposition can
            // re-register the same keys without tripping the duplicate-key check.
            foreach (IResourceProvider resource in e.RemoveValues)
            {
                this.RemoveProviderMappings(resource);
            }

            foreach (var resource in e.AddValues)
            {
                this.AddProviderMappings(resource);
            }
        }

        /// <summary>
        /// Adds a collection of resource key-to-provider mappings.
        /// </summary>
        /// <param name="provider">the resource provider to obtain the new mappings from.</param>
        private void AddProviderMappings(IResourceProvider provider)
        {
            Requires.NotNull(provider, "provider");

            foreach (string key in provider.Keys)
            {
                // A key may belong to only one provider; a second claim throws and leaves any keys
                // already added from this provider in the map.
                if (this.providers.ContainsKey(key))
                {
                    string message = Messages.ServiceError_DuplicateProviderKey;
                    throw ExceptionBuilder.InvalidOperation(message, key);
                }

                this.providers[key] = provider;
            }
        }

        /// <summary>
        /// Removes a collection of resource key-to-provider mappings.
        /// </summary>
        /// <param name="provider">The resource provider whose mappings are removed.</param>
        private void RemoveProviderMappings(IResourceProvider provider)
        {
            Requires.NotNull(provider, "provider");

            foreach (string key in provider.Keys)
            {
                // Keys not present are skipped, so removing a provider that was never fully mapped
                // does not throw.
                if (this.providers.ContainsKey(key))
                {
                    // Removal goes by key only, so it would also drop a key that another provider
                    // currently owns.
                    this.providers.Remove(key);
                }
            }
        }

        /// <summary>
        /// Gets a resource manager by key.
        /// </summary>
        /// <param name="resourceKey">The key of the resource to get.</param>
        /// <returns>A <see cref="IResourceManager"/> for the specified key.</returns>
        public IResourceManager GetResourceManager(string resourceKey)
        {
            // Null or empty keys are rejected before lookup; any other unknown key throws rather
            // than returning null.
            Requires.NotNullOrEmpty(resourceKey, "resourceKey");

            IResourceProvider provider;
            if (this.providers.TryGetValue(resourceKey, out provider))
            {
                // The map only picks the provider; the provider's indexer produces the manager for
                // the same key.
                return provider[resourceKey];
            }
            else
            {
                string message = Messages.ServiceError_ProviderKeyNotFound;
                throw ExceptionBuilder.InvalidOperation(message, resourceKey);
            }
        }

        /// <summary>
        /// Unsubscribing keeps the extension point from holding this service alive and from calling
        /// it after disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            this.extensionPoint.Recomposed -= this.ExtensionPointRecomposedEventHandler;
        }
    }
}
