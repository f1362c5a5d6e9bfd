using System.Configuration;

namespace ALVATRO.ToolPattern.Configuration
{
    /// <summary>
    /// Gives access to the configuration file of the running application (the .exe.config).
    /// </summary>
    public sealed class ApplicationConfigurationAccessor : IConfigurationAccessor
    {
        private static readonly ApplicationConfigurationAccessor current = new ApplicationConfigurationAccessor();

        private readonly object syncObject = new object();
        private System.Configuration.Configuration configuration;

        private ApplicationConfigurationAccessor()
        {
        }

        /// <summary>
        /// Gets the single accessor of the application configuration. The same instance is
        /// returned on every call, so it can serve as a dictionary key.
        /// </summary>
        public static ApplicationConfigurationAccessor Current
        {
            get { return current; }
        }

        /// <summary>
        /// Gets the application configuration file, opened on first use.
        /// </summary>
        public System.Configuration.Configuration Configuration
        {
            get
            {
                if (configuration == null)
                {
                    lock (syncObject)
                    {
                        if (configuration == null)
                        {
                            configuration = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
                        }
                    }
                }

                return configuration;
            }
        }

        public object GetSection(string sectionName)
        {
            return GetSection(sectionName, false);
        }

        public TSection GetSection<TSection>(string sectionName)
            where TSection : ConfigurationSection
        {
            return GetSection<TSection>(sectionName, false);
        }

        /// <summary>
        /// Reads the section through <see cref="ConfigurationManager"/>, so sections are cached by
        /// the runtime and handler-based sections give their handler's object.
        /// </summary>
        public object GetSection(string sectionName, bool isRequired)
        {
            Requires.NotNullOrEmpty(sectionName, "sectionName");

            object section = ConfigurationManager.GetSection(sectionName);
            return ConfigurationAccessorHelper.CheckSection(section, sectionName, isRequired, AppDomainConfigurationFile);
        }

        public TSection GetSection<TSection>(string sectionName, bool isRequired)
            where TSection : ConfigurationSection
        {
            return ConfigurationAccessorHelper.CastSection<TSection>(GetSection(sectionName, isRequired), sectionName);
        }

        private static string AppDomainConfigurationFile
        {
            get { return System.AppDomain.CurrentDomain.SetupInformation.ConfigurationFile; }
        }
    }
}
