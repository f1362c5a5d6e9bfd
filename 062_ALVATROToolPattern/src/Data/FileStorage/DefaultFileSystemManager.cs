using System;
using System.Collections.Generic;
using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.Data.FileStorage.Exceptions;
using ALVATRO.ToolPattern.Data.FileStorage.Local;

namespace ALVATRO.ToolPattern.Data.FileStorage {
    /// <summary>
    /// Represents an implementation of <see cref="IFileSystemManager"/> that can
    /// manage different kinds of virtual file systems.
    /// </summary>
    public class DefaultFileSystemManager : IFileSystemManager {
        /// <summary>
        /// Not referenced by the resolve logic shown; file URIs are handled through Uri.IsFile.
        /// </summary>
        private const string FileSchema = "file";

        /// <summary>
        /// Constructs a new instance of <see cref="DefaultFileSystemManager"/>.
        /// </summary>
        public DefaultFileSystemManager() {
        }

        /// <summary>
        /// Constructs a new instance of <see cref="DefaultFileSystemManager"/>.
        /// </summary>
        /// <param name="operationsProvider">
        /// The <see cref="IOperationsProvider"/> that should be used for resolving file/filesystem specific operations.
        /// </param>
        public DefaultFileSystemManager(IOperationsProvider operationsProvider) {
            Requires.NotNull(operationsProvider, "operationsProvider");
            this.operationsProvider = operationsProvider;
        }

        /// <summary>
        ///     Resolves the file system which is available at the specified <paramref name="rootUri" />.
        /// </summary>
        /// <param name="rootUri">The absolute root path to look for the file system.</param>
        /// <returns>A dynamic providing access to the file system methods.</returns>
        public IFileSystem ResolveFileSystem(Uri rootUri) {
            Requires.NotNull(rootUri, "rootUri");
            string schema = rootUri.Scheme;

            
            // Without an operations provider a null provider is substituted on first resolve, and
            // that instance is then reused.
            if (this.operationsProvider == null) {
                this.operationsProvider = new NullOperationsProvider();
            }
            
            // Registered providers take precedence, so a provider registered for "file" overrides
            // the local file system fallback.
            if (HasProviderForSchema(schema)) {
                IFileSystemProvider provider = this._providers[schema];
                return provider.GetFileSystem(rootUri,this.operationsProvider);
            }

            // Only file URIs fall back to a local file system; any other unregistered scheme is
            // not supported.
            if (rootUri.IsFile) {
                return new LocalFileSystem(rootUri.LocalPath, this.operationsProvider);
            }

            throw ExceptionBuilder.NotSupported();
        }

        private readonly IDictionary<string, IFileSystemProvider> _providers = new Dictionary<string, IFileSystemProvider>();
        private IOperationsProvider operationsProvider;

        /// <summary>
        ///     Gets whether the manager has a provider that supports the specified <paramref name="schema" />.
        /// </summary>
        /// <param name="schema">The schema to look for.</param>
        /// <returns>True, if the schema is supported; False, otherwise.</returns>
        public bool HasProviderForSchema(string schema) {
            Requires.NotNullOrEmpty(schema, "schema");
            return this._providers.ContainsKey(schema);
        }

        /// <summary>
        ///     Registers a new <paramref name="provider" /> for the specified <paramref name="schemas" />.
        /// </summary>
        /// <param name="provider">The provider instance.</param>
        /// <param name="schemas">The supported schemas.</param>
        public void RegisterProvider(IFileSystemProvider provider, params string[] schemas) {
            Requires.NotNull(provider, "provider");

            // A provider with no schemas is rejected, since it could never be chosen.
            if (schemas.Length == 0) {
                throw new ArgumentException(Messages.MissingSchemaForProvider);
            }

            // Schemas already added before a duplicate is found stay registered, so a failed
            // registration can be partial.
            foreach (string schema in schemas) {
                Requires.NotNullOrEmpty(schema, "schema");

                // Lookup uses the default string comparer, so scheme matching is case-sensitive
                // here while Uri.Scheme is lower-case.
                if (this._providers.ContainsKey(schema)) {
                    throw new ProviderRegistrationException(string.Format(Messages.ProviderAlreadyRegistered, schema));
                }

                this._providers.Add(schema, provider);
            }
        }
    }
}
