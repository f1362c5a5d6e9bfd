namespace ALVATRO.Framework.Modularity
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.IO;
    using System.Linq;
    using ALVATRO.Framework.Modularity.Configuration;
    using ALVATRO.Framework.Modularity.Exceptions;
    using ALVATRO.ToolPattern;
    using ALVATRO.ToolPattern.Collections;
    using ALVATRO.ToolPattern.ComponentModel;
    using ALVATRO.ToolPattern.Configuration;
    using ALVATRO.ToolPattern.Logging;
    using ALVATRO.ToolPattern.Modularity;
    using ALVATRO.ToolPattern.Modularity.Configuration;
    using Microsoft.Practices.Unity;

    /// <summary>
    /// Catalog of the registered modules.
    /// </summary>
    public class ModuleCatalog : ComponentBase, IModuleCatalog
    {
        /// <summary>
        /// Event identifier written with every modularity error this catalog logs.
        /// </summary>
        private const uint ModularityErrorEvent = 6;

        private readonly IConfigurationAccessor accessor;

        private readonly IUnityContainer container;

        private readonly object syncObject = new object();

        /// <summary>
        /// Keyed by manifest Id. AddModules changes it only while holding syncObject.
        /// </summary>
        private IDictionary<string, ModuleHost> map = new Dictionary<string, ModuleHost>();

        private ModularitySection configuration;

        /// <summary>
        /// Occurs when the catalog is changed.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1009:DeclareEventHandlersCorrectly", Justification = "Approved.")]
        public event EventHandler Changed;

        /// <summary>
        /// Gets a collection of module hosts.
        /// </summary>
        /// <value>The elements.</value>
        public IEnumerable<IModuleHost> Modules
        {
            // Unlike ModuleHosts, this does not check initialization or disposal first.
            get { return this.map.Values; }
        }

        internal ICollection<ModuleHost> ModuleHosts
        {
            get
            {
                // Both checks run before the hosts are exposed, so callers get an exception rather
                // than a partial or disposed map.
                this.CheckInitialized();
                this.CheckDisposed();

                return ALVATRO.ToolPattern.Collections.EnumerableExtensions.ToReadOnlyCollection(this.map.Values);
            }
        }

        /// <summary>
        /// Gets the <see cref="IModuleHost"/> with the specified identifier.
        /// </summary>
        public IModuleHost this[string id]
        {
            get { return this.GetModuleHost(id); }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ModuleCatalog"/> class.
        /// </summary>
        /// <param name="accessor">The accessor.</param>
        /// <param name="container">The container.</param>
        public ModuleCatalog(IConfigurationAccessor accessor, IUnityContainer container)
        {
            Requires.NotNull(accessor, "accessor");
            Requires.NotNull(container, "container");
            
            this.accessor = accessor;
            this.container = container;
        }

        /// <summary>
        /// Initializes the component.
        /// </summary>
        protected override void InitializeComponent()
        {
            this.configuration = this.accessor.GetSection<ModularitySection>("modularity", true);
            
            this.AddModules(this.ResolveModules());
        }

        /// <summary>
        /// Gets <see cref="IModuleHost"/> for the specified identifier.
        /// <para>
        /// If a module host is not found for the specified identifier, <see cref="KeyNotFoundException"/> is thrown.
        /// </para>
        /// </summary>
        /// <param name="moduleId">The module identifier.</param>
        /// <returns>A module host.</returns>
        internal ModuleHost GetModuleHost(string moduleId)
        {
            this.CheckInitialized();
            this.CheckDisposed();

            ModuleHost moduleHost = null;

            // An unknown id throws here, so callers never get a null host.
            if (!this.map.TryGetValue(moduleId, out moduleHost))
            {
                throw ExceptionBuilder.KeyNotFound(moduleId);
            }

            return moduleHost;
        }

        /// <summary>
        /// Adds a modules defined in the specified configuration file.
        /// </summary>
        /// <param name="config">The configuration file.</param>
        public void Add(string config)
        {
            // An explicitly added file is required: GetModuleSource is called with throwIfError
            // true, so a load failure reaches the caller.
            Requires.NotNullOrEmpty(config, "config");

            this.CheckInitialized();
            this.CheckDisposed();

            this.AddModules(this.ResolveModule(config));
        }

        private IEnumerable<ModuleHost> ResolveModules()
        {
            ModuleSourceCollection files = this.GetModulesSources();

            return this.CreateModuleHosts(files);
        }

        private IEnumerable<ModuleHost> ResolveModule(string config)
        {
            ModuleSourceCollection files = new ModuleSourceCollection();
            ModuleSource source = this.GetModuleSource(config, true);

            files.Add(source);

            return this.CreateModuleHosts(files);
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", 
            Justification = "Requirement")]
        private ModuleSourceCollection GetModulesSources()
        {
            ModuleSourceCollection sources = new ModuleSourceCollection();

            // Modules listed in configuration are required; a failure to read one propagates out
            // of initialization.
            foreach (ModuleSettings settings in this.configuration.Modules)
            {
                ModuleSource source = this.GetModuleSource(settings.File, true);

                sources.Add(source);
            }

            foreach (DiscoverySettings settings in this.configuration.Discovery)
            {
                try
                {
                    foreach (string directory in Directory.GetDirectories(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, settings.Directory)))
                    {
                        // The full path is taken so one file reached through relative segments
                        // compares equal in the source set (which ignores case).
                        string moduleConfigFile = Path.GetFullPath(Path.Combine(directory, this.configuration.Discovery.File));
                        ModuleSource source = this.GetModuleSource(moduleConfigFile, false);

                        // A subfolder without the module file is skipped without any log entry.
                        if (File.Exists(moduleConfigFile))
                        {
                            sources.Add(source);
                        }
                    }
                }
                catch (Exception exception)
                {
                    // A failing discovery folder is logged and the remaining folders are still
                    // scanned.
                    Logger.Error(LogConstants.LogSource, ModularityErrorEvent,
                        Messages.DiscoveryError, string.Empty, exception);
                }
            }

            return sources;
        }

        private ModuleSource GetModuleSource(string config, bool throwIfError)
        {
            // Every source path is normalized the same way, so configured and discovered entries
            // for one file collapse into a single set entry. The path keeps its case, so the file is
            // found on a file system that tells case apart.
            return new ModuleSource(Path.GetFullPath(config)) {Throw = throwIfError};
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", 
            Justification = "Wraps exceptions that can occur during module initialization.")]
        private IEnumerable<ModuleHost> CreateModuleHosts(ICollection<ModuleSource> sources)
        {
            IList<ModuleHost> ret = new List<ModuleHost>();

            foreach (ModuleSource source in sources)
            {
                ModuleHost item = null;

                try
                {
                    // get settings
                    ModuleSection moduleSection =
                        new FileConfigurationAccessor(source.Config).GetSection<ModuleSection>("module", true);
                    // A module's base directory is the folder that holds its configuration file.
                    string baseDir = this.GetBaseDir(source.Config);
                    item = new ModuleHost(new ModuleManifest(moduleSection, baseDir, source.Config), this.container);
                }
                catch (Exception exception)
                {
                    Logger.Error(LogConstants.LogSource, ModularityErrorEvent,
                        Messages.ModuleInitializationError, string.Empty, exception);

                    // Required sources rethrow and abort the whole batch. Discovered sources are
                    // only logged and left out.
                    if (source.Throw)
                    {
                        throw;
                    }
                }

                if (item != null)
                {
                    ret.Add(item);
                }
            }
            
            return ret;
        }

        private string GetBaseDir(string configFile)
        {
            return Path.GetDirectoryName(configFile);
        }

        private void AddModules(IEnumerable<ModuleHost> items)
        {
            lock (this.syncObject)
            {
                // Every host in the batch is put in the map before any linking, so a dependency
                // declared later in the same batch is still found. Validity checks need these
                // links, so the order of the three steps matters.
                bool change = this.AddToDictionary(items);

                this.ConnectModules(items);

                this.CheckValidity(items);

                if (change)
                {
                    this.OnChanged();
                }
            }
        }

        private bool AddToDictionary(IEnumerable<ModuleHost> items)
        {
            bool change = false;

            foreach (ModuleHost item in items)
            {
                // A second host with an existing id is flagged DuplicateName and not stored, so the
                // first host keeps that id.
                if (this.map.ContainsKey(item.ModuleManifest.Id))
                {
                    item.ChangeToErrorState(ModuleError.DuplicateName,
                        new DuplicateNameException(item.ModuleManifest.Id));
                }
                else
                {
                    this.map[item.ModuleManifest.Id] = item;
                }

                change = true;
            }

            return change;
        }

        private void ConnectModules(IEnumerable<ModuleHost> items)
        {
            foreach (ModuleHost item in items)
            {
                // Hosts already in error are not linked, so they never appear as a dependency or
                // dependent.
                if (item.Status != ModuleStatus.Error)
                {
                    foreach (string dependency in item.ModuleManifest.Dependencies)
                    {
                        if (this.map.ContainsKey(dependency))
                        {
                            ModuleHost dependencyHost = this.map[dependency];

                            // Links are kept in both directions. Stopping walks Dependents and
                            // starting walks Dependencies.
                            dependencyHost.AddDependent(item);
                            item.AddDependency(dependencyHost);
                        }
                        else
                        {
                            // A missing dependency flags the host, but the loop still links the
                            // dependencies that were found.
                            item.ChangeToErrorState(ModuleError.DependencyNotFound, new ModuleNotFoundException(dependency));
                        }
                    }
                }
            }
        }

        private void CheckValidity(IEnumerable<ModuleHost> items)
        {
            // Each memo is shared across the whole batch, so each host is searched at most once per
            // call. The cycle search and the validity check keep their own memo, as a host without a
            // cycle can still be invalid.
            IDictionary<ModuleHost, bool> errorMap = new Dictionary<ModuleHost, bool>();
            IDictionary<ModuleHost, bool> invalidMap = new Dictionary<ModuleHost, bool>();

            foreach (ModuleHost item in items)
            {
                if (item.Status != ModuleStatus.Error)
                {
                    if (this.HasCyclicDependency(item, item, errorMap))
                    {
                        item.ChangeToErrorState(ModuleError.CyclicDependency,
                            new CyclicDependencyException(item.ModuleManifest.Id));
                    }
                    else if (!this.IsValid(item, invalidMap))
                    {
                        item.ChangeToErrorState(ModuleError.Invalid,
                            new InvalidModuleException(item.ModuleManifest.Id));
                    }
                }
            }
        }

        private bool HasCyclicDependency(ModuleHost moduleToCheck, ModuleHost module, IDictionary<ModuleHost, bool> errorMap)
        {
            bool error = true;

            // A host already in the memo is answered from it instead of being searched again.
            if (!errorMap.TryGetValue(module, out error))
            {
                // Marked as an error while searched, so a walk that comes back to it is a cycle
                // and stops there.
                errorMap[module] = true;

                // A direct link back to the start module is a cycle, e.g. A depends on B and B
                // depends on A. When checking A, B's Dependencies contain A.
                error = module.Dependencies.Contains(moduleToCheck);
                if (!error)
                {
                    foreach (ModuleHost dependency in module.Dependencies)
                    {
                        error = this.HasCyclicDependency(moduleToCheck, dependency, errorMap);

                        if (error)
                        {
                            break;
                        }
                    }
                }
            }

            // The result is cached per visited host, not only for the start module.
            errorMap[module] = error;

            return error;
        }

        private bool IsValid(ModuleHost module, IDictionary<ModuleHost, bool> errorMap)
        {
            bool ret = false;
            bool knownError = false;

            // errorMap will help avoid checking modules more than once - performance optimization
            if (!errorMap.TryGetValue(module, out knownError))
            {
                if (module.Status != ModuleStatus.Error)
                {
                    ret = true;
                    foreach (ModuleHost dependency in module.Dependencies)
                    {
                        // This module is valid if all its dependencies are valid themselves.
                        ret = this.IsValid(dependency, errorMap);
                        if (!ret)
                        {
                            break;
                        }
                    }
                }
            }
            else
            {
                ret = !knownError;
            }

            errorMap[module] = !ret;
            
            return ret;
        }

        /// <summary>
        /// Raises the <see cref="Changed"/> event.
        /// </summary>
        protected virtual void OnChanged()
        {
            // Raised once per AddModules call that added at least one host, and raised while
            // syncObject is still held.
            global::ALVATRO.ToolPattern.Event.Raise(this.Changed, this);
        }

        /// <summary>
        /// Releases the unmanaged resources used by the <see cref="ModuleCatalog"/> and 
        /// optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; 
        /// <c>false</c> to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Disposes every host in the map, including hosts in error.
                foreach (ModuleHost host in this.map.Values)
                {
                    host.Dispose();
                }
            }
        }

        
        /// <summary>
        /// Throw marks a source whose load failure must propagate.
        /// </summary>
        private struct ModuleSource
        {
            internal string Config { get; private set; }

            internal bool Throw { get; set; }

            internal ModuleSource(string config)
                : this()
            {
                this.Config = config;
            }
        }

        
        /// <summary>
        /// Equality uses Config only, ignoring case. A HashSet keeps the first entry added, so a configured
        /// source keeps Throw true even if discovery finds the same file later.
        /// </summary>
        private class ModuleSourceCollection : HashSet<ModuleSource>
        {
            internal ModuleSourceCollection()
                : base(new DynamicEqualityComparer<ModuleSource, string>(s => s.Config, StringComparer.OrdinalIgnoreCase))
            {
            }
        }
    }
}
