namespace ALVATRO.ToolPattern.Extensibility
{
    using System.Linq;
    using System.Collections.Generic;
    using System;
    using System.ComponentModel.Composition.Primitives;
    using System.ComponentModel.Composition.Hosting;
    using System.ComponentModel.Composition;
    using CommonServiceLocator;
    using System.Windows.Threading;

    /// <summary>
    /// Manages the extensibility system.
    /// </summary>
    /// <remarks>
    /// This object must be shared within the same application container to enable
    /// the type and dependency discovery.
    /// </remarks>
    public class ExtensibilityManager : ExportProvider, IExtensibilityManager, IDisposable
    {
        private readonly ExtensibilityContainer container;
        private readonly Dispatcher dispatcher;
        private readonly AggregateCatalog aggregate = new AggregateCatalog();

        /// <summary>
        /// Initializes a new instance of the <see cref="ExtensibilityManager"/> class.
        /// </summary>
        /// <exception cref="InvalidOperationException">The provider cannot find the current instance of the service locator.</exception>
        public ExtensibilityManager()
        {
            var app = System.Windows.Application.Current;

            // Without a WPF application there is no UI thread to marshal to, so the dispatcher
            // stays null and every lookup and catalog change is serialized with a lock on the
            // aggregate instead.
            if (app != null)
            {
                this.dispatcher = app.Dispatcher;
            }

            // The container reads the current service locator while it is built, so a missing
            // locator makes construction of the manager fail.
            this.container = new ExtensibilityContainer(this.aggregate);
        }

        /// <summary>
        /// Gets all exported values for the provided definition.
        /// </summary>
        /// <param name="definition">The definition.</param>
        /// <param name="atomicComposition">The atomic composition.</param>
        /// <returns>
        /// A set of exports.
        /// </returns>
        protected override IEnumerable<Export> GetExportsCore(ImportDefinition definition, AtomicComposition atomicComposition)
        {
            // Exports come straight from the private container, so parts registered in the
            // aggregate are visible to anyone using this manager as an export provider.
            return this.container.GetExportsCore(definition, atomicComposition);
        }

        /// <summary>
        /// Gets the extension point with the provided name.
        /// </summary>
        /// <param name="contractName">The contract name.</param>
        /// <returns>
        /// A valid <see cref="IExtensionPoint"/> if successful.
        /// </returns>
        /// <exception cref="ImportCardinalityMismatchException">
        /// <para>Thrown if <paramref name="contractName"/> does not match any extension point.</para>
        /// </exception>
        /// <exception cref="ArgumentNullException"><paramref name="contractName"/> is <see langword="null"/>.</exception>
        /// <exception cref="ArgumentException"><paramref name="contractName"/> is empty.</exception>
        public IExtensionPoint GetExtensionPoint(string contractName)
        {
            Requires.NotNullOrEmpty(contractName, nameof(contractName));

            // Both paths end in GetExtensionPointCore; they differ only in how concurrent calls
            // are kept apart.
            if (this.dispatcher == null)
            {
                return this.GetExtensionPointLocked(contractName);
            }

            return this.GetExtensionPointDispatched(contractName);
        }

        private IExtensionPoint GetExtensionPointLocked(string contractName)
        {
            lock (this.aggregate)
            {
                return this.GetExtensionPointCore(contractName);
            }
        }

        private IExtensionPoint GetExtensionPointDispatched(string contractName)
        {
            // No lock is taken on this path: lookups and catalog changes all run on the
            // dispatcher's thread, which serializes them. A caller already on that thread runs the
            // lookup directly.
            if (this.dispatcher.CheckAccess())
            {
                return this.GetExtensionPointCore(contractName);
            }

            // Blocks the calling thread until the UI thread has run the lookup.
            return (IExtensionPoint)this.dispatcher.Invoke(
                (Func<string, IExtensionPoint>)this.GetExtensionPointCore,
                contractName);
        }

        private IExtensionPoint GetExtensionPointCore(string contractName)
        {
            // Several parts may export the same contract name; only the first is returned and the
            // rest are ignored.
            var matches = this.container.GetExportedValues<IExtensionPoint>(contractName);

            // No match is an error rather than a null result.
            if (!matches.Any())
            {
                string message = Messages.ExtensionPointCardinalityMismatch_NoExports;
                // The contract name is appended so the message names the missing extension point,
                // e.g. "<message>: MyPoint".
                throw new ImportCardinalityMismatchException(message + ": " + contractName);
            }

            return matches.First();
        }

        ///<summary>
        ///Gets the extension point with the provided name.
        ///</summary>
        ///<param name="contractName">The contract name.</param>
        ///<typeparam name="TContract">The type that will be used to describe the contract.</typeparam>
        ///<returns>
        ///A valid <see cref="IExtensionPoint{T}"/> if successful.
        ///</returns>
        ///<exception cref="ImportCardinalityMismatchException">
        ///<para>Thrown if <paramref name="contractName"/> does not match any extension point.</para>
        ///</exception>
        ///<exception cref="ArgumentNullException"><paramref name="contractName"/> is <see langword="null"/>.</exception>
        ///<exception cref="ArgumentException"><paramref name="contractName"/> is empty.</exception>
        public IExtensionPoint<TContract> GetExtensionPoint<TContract>(string contractName)
        {
            // Same lookup, threading and exceptions as the untyped overload; the typed view is
            // applied to the point it returns.
            return this.GetExtensionPoint(contractName).AsContractTyped<TContract>();
        }

        /// <summary>
        /// Registers an assembly containing extensibility parts.
        /// </summary>
        /// <param name="catalog">A catalog containing parts to be registered.</param>
        /// <exception cref="ArgumentNullException"><paramref name="catalog"/> is <see langword="null"/>.</exception>
        public void Register(ComposablePartCatalog catalog)
        {
            Requires.NotNull(catalog, nameof(catalog));

            // Same choice as in GetExtensionPoint, so registration is serialized with lookups by
            // the lock or by the dispatcher's thread.
            if (this.dispatcher == null)
            {
                this.RegisterLocked(catalog);
            }
            else
            {
                this.RegisterDispatched(catalog);
            }
        }

        private void RegisterLocked(ComposablePartCatalog catalog)
        {
            lock (this.aggregate)
            {
                this.RegisterCore(catalog);
            }
        }

        private void RegisterDispatched(ComposablePartCatalog catalog)
        {
            if (this.dispatcher.CheckAccess())
            {
                this.RegisterCore(catalog);
                return;
            }

            this.dispatcher.Invoke((Action<ComposablePartCatalog>)this.RegisterCore, catalog);
        }

        private void RegisterCore(ComposablePartCatalog catalog)
        {
            // Adding to the aggregate makes the catalog's parts visible to the container's later
            // lookups.
            this.aggregate.Catalogs.Add(catalog);
        }

        /// <summary>
        /// Unregisters an assembly containing extensibility parts.
        /// </summary>
        /// <param name="catalog">A catalog containing parts to be unregistered.</param>
        /// <exception cref="ArgumentNullException"><paramref name="catalog"/> is <see langword="null"/>.</exception>
        public void Unregister(ComposablePartCatalog catalog)
        {
            Requires.NotNull(catalog, nameof(catalog));

            if (this.dispatcher == null)
            {
                this.UnregisterLocked(catalog);
            }
            else
            {
                this.UnregisterDispatched(catalog);
            }
        }

        private void UnregisterLocked(ComposablePartCatalog catalog)
        {
            lock (this.aggregate)
            {
                this.UnregisterCore(catalog);
            }
        }

        private void UnregisterDispatched(ComposablePartCatalog catalog)
        {
            if (this.dispatcher.CheckAccess())
            {
                this.UnregisterCore(catalog);
                return;
            }

            this.dispatcher.Invoke((Action<ComposablePartCatalog>)this.UnregisterCore, catalog);
        }

        private void UnregisterCore(ComposablePartCatalog catalog)
        {
            // Removing a catalog that was never registered is not an error; the result of the
            // removal is ignored.
            this.aggregate.Catalogs.Remove(catalog);
        }

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged
        /// resources.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="disposing">
        ///   <c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only
        ///   unmanaged resources.
        /// </param>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The container is disposed before the aggregate it was built over.
                this.container.Dispose();
                this.aggregate.Dispose();
            }
        }

        private class ExtensibilityContainer : CompositionContainer
        {
            /// <summary>
            /// The true argument creates the container in thread-safe mode, a guard in addition to
            /// the lock or dispatcher used by the manager.
            /// </summary>
            internal ExtensibilityContainer(AggregateCatalog catalog)
                : base(catalog, true)
            {
                // Exporting the service locator allows extensibility components to import it.
                this.ComposeExportedValue<IServiceLocator>(CommonServiceLocator.ServiceLocator.Current);
            }

            /// <summary>
            /// Hides the protected base method with an internal one so the enclosing manager can
            /// forward its own GetExportsCore to this container.
            /// </summary>
            internal new IEnumerable<Export> GetExportsCore(ImportDefinition definition, AtomicComposition atomicComposition)
            {
                return base.GetExportsCore(definition, atomicComposition);
            }
        }
    }
}
