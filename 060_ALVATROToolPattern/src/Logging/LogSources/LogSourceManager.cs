using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Threading;
using ALVATRO.ToolPattern.Configuration;

namespace ALVATRO.ToolPattern.Logging.LogSources
{
    /// <summary>
    /// Provides access to configuration of individual log sources.
    /// </summary>
    /// <remarks>
    /// <para>
    /// The log source manager maintains logging configurations and tracks log sources for the life of an application. 
    /// </para>
    /// </remarks>
    public static class LogSourceManager
    {
        #region Member Variables
        /// <summary>
        /// One lock guards both the configuration dictionary and the initialized flag. Readers
        /// share it and every change takes it exclusively.
        /// </summary>
        private static readonly ReaderWriterLockSlim syncLock = new ReaderWriterLockSlim();
        /// <summary>
        /// Keyed by accessor. Adding an accessor that is already present keeps the earlier
        /// configuration.
        /// </summary>
        private static Dictionary<IConfigurationAccessor, ILoggingConfiguration> logSourceConfigurations = new Dictionary<IConfigurationAccessor, ILoggingConfiguration>();
        /// <summary>
        /// Becomes true only after the application configuration has been added. While it stays
        /// false, every attach builds and checks that configuration again.
        /// </summary>
        private static Boolean initialized = false;
        /// <summary>
        /// The default configuration is never stored in the dictionary, so Remove and Reset cannot
        /// drop it. Attach falls back to it when no registered configuration names the log source.
        /// </summary>
        private static LoggingConfiguration defaultLoggingConfiguration = new LoggingConfiguration(Messages.DefaultLoggingConfiguration);
        #endregion

        #region Methods
        /// <summary>
        /// Initializes LogSource configuration of a specified Configuration Accessor.
        /// </summary>
        /// <param name="configurationAccessor">The Configuration Accessor which holds the LogSource configuration.</param>
        /// <exception cref="System.Configuration.ConfigurationErrorsException">Thrown if invalid configuration element is encountered.</exception>
        /// <exception cref="ArgumentNullException"><paramref name="configurationAccessor"/> is null or empty</exception>
        public static void AddLogSourceConfiguration(IConfigurationAccessor configurationAccessor)
        {
            Requires.NotNull(configurationAccessor, "configurationAccessor");

            // The configuration is constructed outside the lock. Its section is read inside the
            // lock, when IsValid runs Initialize.
            LoggingConfiguration configuration = new LoggingConfiguration(configurationAccessor);
            try
            {
                syncLock.EnterWriteLock();
                // Reading IsValid performs the load. The throw happens inside try, so finally
                // still releases the lock, and nothing is added on failure.
                if (!configuration.IsValid)
                    throw new ConfigurationErrorsException(configuration.ConfigurationErrorMessage);

                // A duplicate accessor is ignored without error, even though its new configuration
                // was already loaded and validated.
                if (!logSourceConfigurations.ContainsKey(configurationAccessor))
                    logSourceConfigurations.Add(configurationAccessor, configuration);
            }
            finally
            {
                syncLock.ExitWriteLock();
            }
        }

        /// <summary>
        /// Removes LogSource configuration of a specified Configuration Accessor.
        /// <remarks>
        /// Removing configuration of the LoggingConfigurationFile and LoggingConfigurationSection cause unattached LogSource instances to use default configuration, and
        /// cause the process to lock on changes to the configuration file.
        /// </remarks>
        /// </summary>
        /// <param name="configurationAccessor">The Configuration Accessor which holds the LogSource configuration.</param>
        /// <exception cref="ArgumentNullException"><paramref name="configurationAccessor"/> is null or empty</exception>
        public static void RemoveLogSourceConfiguration(IConfigurationAccessor configurationAccessor)
        {
            Requires.NotNull(configurationAccessor, "configurationAccessor");

            try
            {
                syncLock.EnterWriteLock();
                // Removing an unknown accessor does nothing. Log sources already attached keep
                // their settings; only later attaches see the change.
                logSourceConfigurations.Remove(configurationAccessor);
            }
            finally
            {
                syncLock.ExitWriteLock();
            }
        }

        /// <summary>
        /// Gets all the <see cref="ILoggingConfiguration"/> defined by this instance.
        /// </summary>
        /// <returns>Returns all the <see cref="ILoggingConfiguration"/> instances defined by this LogSourceManager.</returns>
        public static ICollection<ILoggingConfiguration> GetAllLoggingConfigurations()
        {
            try
            {
                syncLock.EnterReadLock();
                // The list is a copy taken under the read lock, so callers can enumerate it
                // unlocked. The default comes last, so the result is never empty, even after
                // Reset.
                List<ILoggingConfiguration> configs = logSourceConfigurations.Values.ToList();
                configs.Add(defaultLoggingConfiguration);
                return configs;
            }
            finally
            {
                syncLock.ExitReadLock();
            }
        }

        /// <summary>
        /// Gets the <see cref="ILogSourceSettings"/> for a log source defined in this instance.
        /// </summary>
        /// <param name="logSourceName">The logsource name to search for</param>
        /// <returns>Returns the <see cref="ILogSourceSettings"/> for a specified log source.</returns>
        public static ILogSourceSettings GetLogSourceSettings(string logSourceName)
        {
            // Names are matched exactly, using the default case-sensitive string comparer of each
            // configuration's dictionary.
            Requires.NotNullOrEmpty(logSourceName, "logSourceName");

            ILogSourceSettings logSourceSettings = null;

            try
            {
                syncLock.EnterReadLock();

                // The cast holds because only this class adds entries, and it always adds
                // LoggingConfiguration instances.
                foreach (ILoggingConfiguration configuration in logSourceConfigurations.Values)
                {
                    // Returns null when no registered configuration defines the name. Unlike
                    // AttachConfiguration, this lookup does not consult the default configuration.
                    logSourceSettings = ((LoggingConfiguration)configuration).GetLogSourceSettings(logSourceName);
                    if (logSourceSettings != null)
                        break;
                }

            }
            finally
            {
                syncLock.ExitReadLock();
            }

            return logSourceSettings;
        }
        
        /// <summary>
        /// Removes all logging configuration associated with this LogSourceManager.
        /// </summary>
        public static void Reset()
        {
            try
            {
                syncLock.EnterWriteLock();
                // The initialized flag is left as it is. Once the application configuration has
                // been loaded, it is not re-read after a Reset.
                logSourceConfigurations.Clear();
            }
            finally
            {
                syncLock.ExitWriteLock();
            }
        }
        #endregion

        #region LogSource support
        /// <summary>
        /// Associates a <see cref="LogSource"/> with a <see cref="ILoggingConfiguration"/> supported by this instance.
        /// </summary>
        /// <param name="logSource">The <see cref="LogSource"/> instance to associate.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="logSource"/> is null.</exception>
        internal static void AttachConfiguration(LogSource logSource)
        {
            // The application configuration is read lazily, on the first attach rather than at
            // startup, and the whole attach runs under the write lock.
            Requires.NotNull(logSource, "logSource");
            try
            {
                syncLock.EnterWriteLock();

                //interrogate App.config sections for ToolPattern logging configurations.
                if (!initialized)
                {
                    // An application configuration with no logging section still counts as valid,
                    // so it is added as an empty configuration and sets the flag.
                    LoggingConfiguration configuration = new LoggingConfiguration(ApplicationConfigurationAccessor.Current);
                    if (configuration.IsValid && !logSourceConfigurations.ContainsKey(ApplicationConfigurationAccessor.Current))
                    {
                        logSourceConfigurations.Add(ApplicationConfigurationAccessor.Current, configuration);
                        initialized = true;
                    }
                }

                // search configurations for requested logsource
                bool configured = false;

                // The first configuration that defines the log source's name wins, and the
                // remaining ones are not consulted. The lock order here is LogSourceManager, then
                // LoggingConfiguration, then LogSourceSettings.
                foreach (ILoggingConfiguration configuration in logSourceConfigurations.Values)
                {
                    //if the log source is match, attach configuration
                    if (((LoggingConfiguration)configuration).AttachConfiguration(logSource))
                    {
                        // break out of loop. no need to check other configuration sources
                        configured = true;
                        break;
                    }
                }

                //reassociate log source with default configuration.
                if (!configured)
                    AttachDefaultConfiguration(logSource);
            }
            finally
            {
                syncLock.ExitWriteLock();
            }
        }

        /// <summary>
        /// Associates a <see cref="LogSource"/> with a default configuration.
        /// </summary>
        /// <param name="logSource">The <see cref="LogSource"/> instance to associate</param>
        private static void AttachDefaultConfiguration(LogSource logSource)
        {
            // The default configuration always contains DefaultLogSource, because its named
            // constructor adds it, so the settings are not null here.
            ILogSourceSettings logSourceSettings = defaultLoggingConfiguration.GetLogSourceSettings(Messages.DefaultLogSource);
            // The matrix and categories are pushed first, and the source is registered afterwards.
            // That way it holds its settings before any later change notification reaches it.
            logSource.UpdateConfiguration(((LogSourceSettings)logSourceSettings).LogMatrix);
            logSource.AttachSupportedCategories(defaultLoggingConfiguration.LogCategories);
            ((LogSourceSettings)logSourceSettings).AttachLogSource(logSource);
        }
        #endregion
    }
}
