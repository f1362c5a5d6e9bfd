/*
 * Caches System.Configuration Configuration objects by file path, along with a list of
 * SectionMapping entries, behind a generic repository-style API of load, query, add, update,
 * delete and save methods. Requests dispatch on the generic type argument or the entity's runtime
 * type, and anything other than Configuration, SectionMapping or a file-name string ends in a
 * NotSupported exception. Opening a configuration first checks the cache, then opens either the
 * executable's default configuration or a mapped file, after checking that the file exists and has
 * no read-deny rule. One ReaderWriterLockSlim guards both collections: reads take the read lock,
 * check-then-write paths take the upgradeable lock, and writes take the write lock.
 */
using System;
using System.Linq;
using System.Configuration;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq.Expressions;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Threading;
using ALVATRO.Framework.Configuration.Exceptions;
using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.Collections;

namespace ALVATRO.Framework.Configuration.Data
{
    using Configuration = System.Configuration.Configuration;

    /// <summary>
    /// Data store that caches all configurations.
    /// This class is thread-safe.
    /// </summary>
    public class ConfigurationDataStore : IDisposable
    {

        #region Local variables

        /// <summary>
        /// Keyed by the file name passed to OpenConfiguration, with an empty string for the default
        /// configuration, or by Configuration.FilePath when an instance is added or saved directly.
        /// </summary>
        private readonly Dictionary<string, Configuration> configurations = new Dictionary<string, Configuration>();
        private readonly List<SectionMapping> sectionMappings = new List<SectionMapping>();
        /// <summary>
        /// Guards both collections; with the default no-recursion policy, a thread holding this
        /// lock must not enter it again in another mode except write from upgradeable.
        /// </summary>
        private ReaderWriterLockSlim instanceLockObject = new ReaderWriterLockSlim();

        #endregion

        #region Public Methods

        #region (*) LoadByKey

        public T LoadByKey<T, TKey>(TKey key)
        {
            // Only a string key to a Configuration is served; the double cast through object is
            // needed because the compiler cannot convert Configuration to an open T directly. A
            // null string key falls through to the default configuration.
            if (typeof(T) == typeof(Configuration) && typeof(TKey) == typeof(string))
            {
                return (T)(object)this.OpenConfiguration(key as string);
            }

            throw ExceptionBuilder.NotSupported();
        }

        #endregion

        #region (*) LoadAll

        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures", Justification = "Design concern")]
        public ICollection<T> LoadAll<T>(Expression<Func<T, bool>> whereCondition)
        {
            // The predicate is compiled on every call, inside the read lock; an unsupported T
            // still releases the lock in finally before the NotSupported exception is thrown.
            this.instanceLockObject.EnterReadLock();
            try
            {
                var where = whereCondition.Compile();
                if (typeof(T) == typeof(Configuration))
                {
                    return this.configurations.Values.Cast<T>().Where(where).ToReadOnlyCollection();
                }
                else if (typeof(T) == typeof(SectionMapping))
                {
                    return this.sectionMappings.Cast<T>().Where(where).ToReadOnlyCollection();
                }
            }
            finally
            {
                this.instanceLockObject.ExitReadLock();
            }

            throw ExceptionBuilder.NotSupported();
        }

        #endregion

        #region (*) Save/Update/Delete

        public void Save<T>(T entity)
        {
            Requires.OfType<Configuration>(entity, "entity");
            this.SaveConfiguration(entity as Configuration);
        }

        public int SaveAll<T>(IEnumerable<T> entities)
        {
            // The count rises only after each SaveConfiguration call returns, so it equals the
            // number of entities handed to it.
            Requires.OfType<IEnumerable<Configuration>>(entities, "entities");

            int count = 0;
            entities.ForEach(entity =>
            {
                this.SaveConfiguration(entity as Configuration);
                count++;
            });

            return count;
        }

        /// <summary>
        /// The query runs over a snapshot of the collections taken under the read lock.
        /// </summary>
        public IQueryable<T> GetQuery<T>()
        {
            this.instanceLockObject.EnterReadLock();
            try
            {
                if (typeof(T) == typeof(Configuration))
                {
                    return this.configurations.Values.Cast<T>().ToList().AsQueryable();
                }
                else if (typeof(T) == typeof(SectionMapping))
                {
                    return this.sectionMappings.Cast<T>().ToList().AsQueryable();
                }
            }
            finally
            {
                this.instanceLockObject.ExitReadLock();
            }

            // Reached for any T other than the two stored types, after the read lock has been
            // released.
            throw ExceptionBuilder.NotSupported();
        }


        public T Load<T>(Expression<Func<T, bool>> whereCondition)
        {
            // Yields null or default when nothing matches, since FirstOrDefault is applied to
            // LoadAll's result.
            return this.LoadAll(whereCondition).FirstOrDefault();
        }

        public void Add<T>(T entity)
        {
            // Dispatch is by runtime type, so a null entity or any other type reaches the
            // NotSupported exception.
            Configuration configuration = entity as Configuration;
            if (configuration != null)
            {
                this.AddConfiguration(configuration);
                return;
            }

            SectionMapping mapping = entity as SectionMapping;
            if (mapping != null)
            {
                this.AddMapping(mapping);
                return;
            }

            throw ExceptionBuilder.NotSupported();
        }


        private void AddConfiguration(Configuration configuration)
        {
            this.instanceLockObject.EnterUpgradeableReadLock();
            try
            {
                string filename = null;
                // Presence is tested by instance, not by path, under the upgradeable lock so no
                // other writer can slip in between the test and the insert; an instance already
                // cached is left alone.
                if (!this.ContainsConfiguration(configuration, out filename))
                {
                    this.instanceLockObject.EnterWriteLock();
                    try
                    {
                        // Dictionary.Add throws ArgumentException if a different instance is
                        // already stored under the same FilePath.
                        this.configurations.Add(configuration.FilePath, configuration);
                    }
                    finally
                    {
                        this.instanceLockObject.ExitWriteLock();
                    }
                }
            }
            finally
            {
                this.instanceLockObject.ExitUpgradeableReadLock();
            }
        }

        private void AddMapping(SectionMapping mapping)
        {
            this.instanceLockObject.EnterUpgradeableReadLock();
            try
            {
                // Duplicates are judged by SectionMapping's equality through List.Contains; only
                // the write lock is taken when a new entry must be appended.
                if (!this.sectionMappings.Contains(mapping))
                {
                    this.instanceLockObject.EnterWriteLock();
                    try
                    {
                        this.sectionMappings.Add(mapping);
                    }
                    finally
                    {
                        this.instanceLockObject.ExitWriteLock();
                    }
                }
            }
            finally
            {
                this.instanceLockObject.ExitUpgradeableReadLock();
            }
        }

        public void Update<T>(T entity)
        {
            // Adding an instance that is already cached does nothing, so Update leaves cached
            // entries unchanged and only inserts new ones.
            this.Add(entity);
        }

        public void Delete<T>(T entity)
        {
            // A string is treated as a cache key and removed directly; a key that is not present
            // is silently ignored by Dictionary.Remove.
            string fileName = entity as string;
            if (fileName != null)
            {
                this.instanceLockObject.EnterWriteLock();
                try
                {
                    this.configurations.Remove(fileName);
                }
                finally
                {
                    this.instanceLockObject.ExitWriteLock();
                }
                return;
            }

            Configuration configuration = entity as Configuration;
            if (configuration != null)
            {
                this.RemoveConfiguration(configuration);
                return;
            }

            SectionMapping mapping = entity as SectionMapping;
            if (mapping != null)
            {
                this.RemoveMapping(mapping);
                return;
            }

            throw ExceptionBuilder.NotSupported();
        }

        private void RemoveConfiguration(Configuration configuration)
        {
            this.instanceLockObject.EnterUpgradeableReadLock();
            try
            {
                string filename = null;
                // The key is found by a scan for this exact instance, since it may be stored under
                // a name other than its FilePath, for example an empty string for the default
                // configuration.
                if (this.ContainsConfiguration(configuration, out filename))
                {
                    this.instanceLockObject.EnterWriteLock();
                    try
                    {
                        this.configurations.Remove(filename);
                    }
                    finally
                    {
                        this.instanceLockObject.ExitWriteLock();
                    }
                }
            }
            finally
            {
                this.instanceLockObject.ExitUpgradeableReadLock();
            }
        }

        private void RemoveMapping(SectionMapping mapping)
        {
            this.instanceLockObject.EnterWriteLock();
            try
            {
                // List.Remove drops only the first equal entry and does nothing if none matches,
                // so no upgradeable check is needed first.
                this.sectionMappings.Remove(mapping);
            }
            finally
            {
                this.instanceLockObject.ExitWriteLock();
            }
        }

        #endregion

        #endregion

        #region Protected Methods

        protected int DoSaveChanges()
        {
            this.instanceLockObject.EnterWriteLock();
            try
            {
                // Each cached configuration is saved with the parameterless Save while the write
                // lock blocks every reader and writer; the result counts cached entries, not files
                // actually written.
                this.configurations.Values.ForEach(config => config.Save());
                return this.configurations.Count;
            }
            finally
            {
                this.instanceLockObject.ExitWriteLock();
            }
        }

        #endregion

        #region Private Methods

        #region (*) OpenConfiguration

        /// <summary>
        /// Opens the configuration.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <returns>Opened Configuration instance.</returns>
        /// <exception cref="InvalidOperationException">When failed to open the specified configuration</exception>
        /// <exception cref="ConfigurationErrorsException">When the configuration file is invalid</exception>
        /// <exception cref="ArgumentException">The specified configuration file does not exist</exception>
        /// <exception cref="ConfigurationAccessException">The calling code doesn't have enough privileges to access the configuration file</exception>
        private Configuration OpenConfiguration(string fileName)
        {
            // Null and empty both mean the default configuration, cached under the empty-string
            // key.
            fileName = fileName ?? string.Empty;

            this.instanceLockObject.EnterUpgradeableReadLock();
            try
            {
                // Cache hits return the same instance: a first call with "app.config" opens the
                // file and stores it under "app.config", and a second call returns that stored
                // object.
                if (this.configurations.ContainsKey(fileName))
                {
                    return this.configurations[fileName];
                }

                // The upgradeable lock keeps other upgradeable callers out, so two threads cannot
                // both miss the cache and open the same file twice; if opening throws, nothing is
                // added and both locks are released in finally.
                this.instanceLockObject.EnterWriteLock();
                try
                {
                    Configuration configuration = fileName == string.Empty ? this.OpenDefaultConfiguration() : this.OpenFileConfiguration(fileName);

                    this.configurations.Add(fileName, configuration);
                    return configuration;
                }
                finally
                {
                    this.instanceLockObject.ExitWriteLock();
                }
            }
            finally
            {
                this.instanceLockObject.ExitUpgradeableReadLock();
            }
        }

        /// <summary>
        /// Opens the default configuration.
        /// </summary>
        /// <returns>Configuration instance of the default configuration.</returns>
        /// <exception cref="InvalidOperationException">When failed to open the default configuration</exception>
        /// <exception cref="ConfigurationErrorsException">When the configuration file is invalid</exception>
        /// <exception cref="ConfigurationAccessException">The calling code doesn't have enough privileges to access the configuration file</exception>
        private Configuration OpenDefaultConfiguration()
        {
            // Open active configuration as default
            // !!! OpenExeConfiguration cannot be used in the late initialization of application (attributes, etc.)
            Configuration result = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            // HasFile is false when the executable has no configuration file, and then there is
            // nothing on disk to check.
            if (result.HasFile)
            {
                // If the configuration file is open activated explicitly, the configuration instance support save operation.
                // Thus check the configuration file can be accessed when needed.
                this.CheckFileAccess(result.FilePath);
            }

            return result;
        }

        /// <summary>
        /// Opens specified configuration by file name, if the file name is empty designates default configuration.
        /// </summary>
        /// <param name="fileName">Name of the file that contains the configuration.</param>
        /// <returns>Configuration instance of the specified configuration.</returns>
        /// <exception cref="InvalidOperationException">When failed to open the specified configuration</exception>
        /// <exception cref="ConfigurationErrorsException">When the configuration file is invalid</exception>
        /// <exception cref="ArgumentException">The specified configuration file doesn't exist</exception>
        /// <exception cref="ConfigurationAccessException">The calling code doesn't have enough privileges to access the configuration file</exception>
        private Configuration OpenFileConfiguration(string fileName)
        {
            // File.Exists also returns false for an empty or invalid path, or one the caller
            // cannot reach, so all of these report file-not-found here.
            if (!File.Exists(fileName))
            {
                throw ExceptionBuilder.FileNotFound(fileName);
            }

            // CheckFileExist before opening the configuration by the ConfigurationManager 
            // to avoid the creation of blank file if it doesn't exist.
            this.CheckFileAccess(fileName);

            // The file is opened as a mapped executable configuration at machine and application
            // level with no user level.
            return ConfigurationManager.OpenMappedExeConfiguration(new ExeConfigurationFileMap { ExeConfigFilename = fileName }, ConfigurationUserLevel.None);
        }

        #endregion

        #region (*) CheckFileAccess

        private void CheckFileAccess(string fileName)
        {
            FileInfo fileInfo = new FileInfo(fileName);
            // Only the access (DACL) section is read, and explicit and inherited rules are both
            // returned, with identities as security identifiers.
            FileSecurity security = fileInfo.GetAccessControl(AccessControlSections.Access);
            AuthorizationRuleCollection rules = security.GetAccessRules(true, true, typeof(SecurityIdentifier));
            foreach (AuthorizationRule rule in rules)
            {
                FileSystemAccessRule accessRule = rule as FileSystemAccessRule;
                // FileSystemRights.Read combines several read bits, so a rule matches only if it
                // denies all of them; a Deny rule naming only ReadData would not match. The test
                // does not look at which identity the rule names.
                if ((accessRule != null) &&
                    ((accessRule.FileSystemRights & FileSystemRights.Read) == FileSystemRights.Read) &&
                    (accessRule.AccessControlType == AccessControlType.Deny))
                {
                    throw ExceptionFactory.ConfigFileAccessDenied(fileName);
                }
            }
        }

        #endregion

        #region (*) SaveConfiguration

        /// <summary>
        /// Saves the configuration.
        /// </summary>
        /// <param name="configuration">The configuration to save.</param>
        /// <exception cref="InvalidOperationException">When failed to write/create the configuration file.</exception>
        /// <exception cref="ConfigurationAccessException">The calling code doesn't have enough privileges to access the configuration file</exception>
        /// <exception cref="ConfigurationFileReadOnlyException">The configuration file is read-only</exception>
        private void SaveConfiguration(Configuration configuration)
        {
            // A missing file is not reported as read-only, so a configuration whose file is not
            // yet on disk passes this check and is saved.
            bool isReadOnly = CheckFileReadonly(configuration.FilePath);
            if (isReadOnly)
            {
                throw ExceptionFactory.ReadOnlyConfigFile(configuration.FilePath);
            }

            // The read-only check runs before the lock is taken; the cache insert and the save
            // then run together under the write lock.
            instanceLockObject.EnterWriteLock();
            try
            {
                string fileName = null;
                if (!this.ContainsConfiguration(configuration, out fileName))
                {
                    // Keyed by FilePath for instances not yet cached, whatever key an equal file
                    // may already have under another name.
                    this.configurations.Add(configuration.FilePath, configuration);
                }
                // Modified mode writes only changed settings, and forceSaveAll true writes the
                // file even when nothing is marked as modified.
                configuration.Save(ConfigurationSaveMode.Modified, true);
            }
            finally
            {
                instanceLockObject.ExitWriteLock();
            }
        }

        private static bool CheckFileReadonly(string fileName)
        {
            FileInfo fileInfo = new FileInfo(fileName);

            return fileInfo.Exists && (fileInfo.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly;
        }

        #endregion

        /// <summary>
        /// Linear scan comparing Configuration references with ==; each caller holds the
        /// upgradeable or write lock while it runs. On a miss fileName is null.
        /// </summary>
        private bool ContainsConfiguration(Configuration configuration, out string fileName)
        {
            foreach (var kvp in this.configurations)
            {
                if (kvp.Value == configuration)
                {
                    fileName = kvp.Key;
                    return true;
                }
            }

            fileName = null;
            return false;
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only the lock is released; the cached configurations hold nothing that is disposed here.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (this.instanceLockObject != null)
            {
                this.instanceLockObject.Dispose();
            }
        }

        #endregion

    }
}
