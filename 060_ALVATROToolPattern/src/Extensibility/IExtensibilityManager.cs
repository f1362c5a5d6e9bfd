namespace ALVATRO.ToolPattern.Extensibility
{
    using System.ComponentModel.Composition.Primitives;

    /// <summary>
    /// Defines functionality for managing extension points and composition catalogs.
    /// </summary>
    public interface IExtensibilityManager
    {
        /// <summary>
        /// Gets the extension point for specified contract name.
        /// </summary>
        /// <param name="contractName">The contract name.</param>
        /// <returns>An <see cref="IExtensionPoint"/>.</returns>
        IExtensionPoint GetExtensionPoint(string contractName);

        /// <summary>
        /// Gets the typed extension point for specified contract name.
        /// </summary>
        /// <typeparam name="TContract">The type of contract.</typeparam>
        /// <param name="contractName">The contract name.</param>
        /// <returns>An <see cref="IExtensionPoint{TContract}"/>.</returns>
        IExtensionPoint<TContract> GetExtensionPoint<TContract>(string contractName);

        /// <summary>
        /// Registers the specified catalog.
        /// </summary>
        /// <param name="catalog">The catalog.</param>
        void Register(ComposablePartCatalog catalog);

        /// <summary>
        /// Unregisters the specified catalog.
        /// </summary>
        /// <param name="catalog">The catalog.</param>
        void Unregister(ComposablePartCatalog catalog);
    }
}
