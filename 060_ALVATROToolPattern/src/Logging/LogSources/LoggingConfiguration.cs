using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Threading;
using ALVATRO.ToolPattern.Configuration;
using configuration = ALVATRO.ToolPattern.Logging.LogSources.Configuration;

namespace ALVATRO.ToolPattern.Logging.LogSources
{
    /// <summary>
    /// LoggingConfiguration being a <see cref="ILoggingConfiguration"/> interface.
    /// This class is used to initialize log sources, sources and categories that can be managed
    /// by LogSourceManager. Config files are loaded by the App.config file.
    /// </summary>
    /// <remarks>
    /// Refer to Messages.resx file to see possible error messages.
    /// </remarks>
    /// <exception cref="ConfigurationErrorsException">
    /// ConfigurationErrorsException is thrown in the cases given below
    /// - If not categories are defined in app.config.
    /// - If a source defined in the app.config contains undefined categories.
    /// - If component has invalid configuration settings.
    /// </exception>
    internal class LoggingConfiguration : ILoggingConfiguration
    {
        #region Member Variables
        private String name;
        /// <summary>
        /// Keyed by source name. SourceCollection does not merge duplicate names, so a repeated
        /// source name makes Add throw ArgumentException.
        /// </summary>
        private Dictionary<String, ILogSourceSettings> logSources = new Dictionary<String, ILogSourceSettings>();
        private Dictionary<UInt32, ILogCategorySettings> logCategories = new Dictionary<UInt32, ILogCategorySettings>();
        /// <summary>
        /// Once this is true, Initialize returns immediately without reading the section again.
        /// </summary>
        private Boolean initialized = false;
        private IConfigurationAccessor configurationAccessor;
        #endregion

        /// <summary>
        /// This lock is static and shared by every LoggingConfiguration instance.
        /// </summary>
        private static readonly ReaderWriterLockSlim syncLock = new ReaderWriterLockSlim();

        #region Constructors
        /// <summary>
        /// Initializes an instance with a defined configuration section. 
        /// </summary>
        /// <param name="configurationAccessor">Defines the <see cref="IConfigurationAccessor"/>.</param>
        internal LoggingConfiguration(IConfigurationAccessor configurationAccessor)
        {
            this.configurationAccessor = configurationAccessor;
        }

        /// <summary>
        /// Initializes a new default instance.
        /// </summary>
        /// <param name="name">Defines the name of configuration.</param>
        internal LoggingConfiguration(String name)
        {
            // This instance has no accessor, so Initialize treats it as already loaded.
            this.name = name;

            // default log source
            LogSourceSettings defaultSetting = new LogSourceSettings(Messages.DefaultLogSource);
            defaultSetting.SetLogLevel(LogLevel.All); // default create all log levels
            // The default source enables every category ID from 0 to MaxCategories - 1, each
            // through a separate rebuild.
            for (int i = 0; i < LogSource.MaxCategories; i++)
                defaultSetting.EnableCategory(i); // default enable all categories

            this.logSources.Add(Messages.DefaultLogSource, defaultSetting);

            // default categories
            for (UInt32 i = 0; i < LogSource.MaxCategories; i++)
                this.logCategories.Add(i, new LogCategorySettings("Default", i));
        }
        #endregion

        #region ILoggingConfiguration Members
        /// <summary>
        /// Gets the name of the logging configuration.
        /// </summary>
        public String Name
        {
            get
            {
                return this.name;
            }
        }

        /// <summary>
        /// Returns the live dictionary rather than a copy, and reads through it bypass the lock.
        /// </summary>
        public Dictionary<String, ILogSourceSettings> LogSources
        {
            get
            {
                return logSources;
            }
        }

        /// <summary>
        /// Gets a collection of <see cref="ILogCategorySettings"/> defined by this instance.
        /// </summary>
        public ICollection<ILogCategorySettings> Categories
        {
            get 
            { 
                return GetCategories(); 
            }
        }

        /// <summary>
        /// Gets a collection of <see cref="ILogSourceSettings"/> objects defined by this instance.
        /// </summary>
        public ICollection<ILogSourceSettings> Sources
        {
            get 
            { 
                return GetSources(); 
            }
        }
        #endregion

        #region Internal Properties

        /// <summary>
        /// The first read loads the section. A false result leaves the reason in
        /// ConfigurationErrorMessage.
        /// </summary>
        internal Boolean IsValid
        {
            get
            {

                return Initialize();

            }
        }

        internal Dictionary<UInt32, ILogCategorySettings> LogCategories
        {
            get
            {
                return this.logCategories;
            }
        }

        /// <summary>
        /// Gets the configuration error message, if any. if not returns empty string.
        /// </summary>
        internal String ConfigurationErrorMessage { get; private set; }

        #endregion

        /// <summary>
        /// Returns true when there is no accessor or no logging section. Returns false when the
        /// section defines no categories, or when a source names a category the section does not
        /// define.
        /// </summary>
        internal Boolean Initialize()
        {
            if (configurationAccessor == null)
                this.initialized = true;

            if (initialized)
                return true;

            try
            {
                syncLock.EnterWriteLock();

                if (initialized)
                    return true;

                LoggingConfigrationSection section = new LoggingConfigrationSection(configurationAccessor);
                
                // A missing section yields a valid, empty configuration. It has no sources, so
                // attaching against it always falls through.
                if (section.Configuration == null) //no configuration was found
                {
                    initialized = true;
                    return true;
                }

                // A section without categories is rejected even when it declares no sources.
                if (section.Configuration.Categories.Count == 0)
                {
                    ConfigurationErrorMessage = Messages.LogSourceCategoryError;
                    return false;
                }
                //Load specified configuration section.
                this.name = section.Configuration.Name;

                // Get categories
                foreach (configuration.CategoryDefenitionElement category in section.Configuration.Categories)
                {
                    // The validator limits Id to 0–255 before this cast to UInt32.
                    this.logCategories.Add((UInt32)category.Id, new LogCategorySettings(category.Name, (uint)category.Id));
                }

                // Get sources
                foreach (configuration.SourceElement source in section.Configuration.Sources)
                {
                    LogSourceSettings setting = new LogSourceSettings(source.Name);
                    // When no loglevel element is given, the value falls back to its declared
                    // default, LogLevel.All.
                    setting.SetLogLevel(source.LogLevel.Value);

                    // Set categories
                    foreach (configuration.CategoryElement category in source.Categories)
                    {
                        // Sources may only reference IDs defined in the section. A defined ID at
                        // or above LogSource.MaxCategories passes this check and is then ignored
                        // by EnableCategory.
                        if (!this.logCategories.ContainsKey((UInt32)category.Value))
                        {
                            ConfigurationErrorMessage = Messages.UndefinedCategoryError;
                            return false;
                        }

                        setting.EnableCategory(category.Value);
                    }

                    this.logSources.Add(source.Name, setting);
                }
            }
            finally
            {
                syncLock.ExitWriteLock();
            }

            // The assignment records success and also returns true.
            return initialized = true;
        }

        /// <summary>
        /// Associates a log source with a configuration
        /// </summary>
        /// <param name="logSource"></param>
        /// <returns></returns>
        internal Boolean AttachConfiguration(LogSource logSource)
        {
            ILogSourceSettings logSourceSettings = null;

            // Initialize's result is ignored and the flag is forced to true, so a failed load is
            // not retried from this path.
            if (!initialized)
            {
                this.Initialize();
                initialized = true;
            }

            try
            {
                syncLock.EnterReadLock();
                
                // The lookup uses the log source's exact, case-sensitive name.
                if (this.logSources.TryGetValue(logSource.Name, out logSourceSettings))
                {
                    logSource.UpdateConfiguration(((LogSourceSettings)logSourceSettings).LogMatrix);
                    // The source receives the live category dictionary, not a copy.
                    logSource.AttachSupportedCategories(this.logCategories);
                    ((LogSourceSettings)logSourceSettings).AttachLogSource(logSource);
                    return true;
                }
            }
            finally
            {
                syncLock.ExitReadLock();
            }

            return false;
        }

        /// <summary>
        /// Gets the log source settings for a requested log source.
        /// </summary>
        /// <param name="logSourceName"></param>
        /// <returns></returns>
        internal ILogSourceSettings GetLogSourceSettings(String logSourceName)
        {
            ILogSourceSettings settings = null;

            try
            {
                syncLock.EnterReadLock();
                // Leaves settings null when the name is not defined.
                this.logSources.TryGetValue(logSourceName, out settings);
            }
            finally
            {
                syncLock.ExitReadLock();
            }

            return settings;
        }

        private ICollection<ILogCategorySettings> GetCategories()
        {
            try
            {
                syncLock.EnterReadLock();
                // The copy lets callers enumerate the categories without holding the lock.
                return logCategories.Values.ToList();
            }
            finally
            {
                syncLock.ExitReadLock();
            }
        }

        private ICollection<ILogSourceSettings> GetSources()
        {
            try
            {
                syncLock.EnterReadLock();
                return logSources.Values.ToList();
            }
            finally
            {
                syncLock.ExitReadLock();
            }
        }

        #region LoggingConfigrationSection

        /// <summary>
        /// Binds the "logging" section through the accessor that was passed in.
        /// </summary>
        private class LoggingConfigrationSection : ConfigurationBase<configuration.LoggingSection>
        {
            internal configuration.LoggingSection Configuration
            {
                get { return this.Section; }
            }
            internal LoggingConfigrationSection(IConfigurationAccessor configurationAccessor)
                : base(configurationAccessor, "logging", false) { }
        }
        #endregion
    }
}
