using System.ComponentModel;

namespace ALVATRO.Framework.Configuration
{
    /// <summary>
    /// This class contains all the event arguments that might 
    /// be needed when a change is about to happen on the configuration
    /// </summary>
    public class ConfigurationChangingEventArgs : CancelEventArgs
    {
        /// <summary>
        /// Gets the location of the configuration source that should have it's settings modified.
        /// </summary>
        public string ConfigurationSource
        {
            // The source may be null, since the service passes the caller's file name through
            // unchanged.
            get;
            private set;
        }

        /// <summary>
        /// Gets the name of the section that will be added or removed.
        /// </summary>
        public string SectionName
        {
            get;
            private set;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ConfigurationChangingEventArgs"/> class with 
        /// a given configuration file name and section name.
        /// </summary>
        /// <param name="configurationSource">The location of the configuration source that should have it's settings modified.</param>
        /// <param name="sectionName">The configuration section that should be modified.</param>
        public ConfigurationChangingEventArgs(string configurationSource, string sectionName)
        {
            // These values are read-only; the only thing a handler can change is Cancel, inherited
            // from CancelEventArgs.
            this.ConfigurationSource = configurationSource;
            this.SectionName = sectionName;
        }
    }
}
