using System;

namespace ALVATRO.Framework.Configuration
{
    /// <summary>
    /// This class contains all the event arguments that might 
    /// be needed when a change occurs on the configuration
    /// </summary>
    public class ConfigurationChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the location of the configuration source that had it's settings modified.
        /// </summary>
        public string ConfigurationSource
        {
            // Settable only here, so a handler cannot redirect which source later handlers see.
            get;
            private set;
        }

        /// <summary>
        /// Gets the name of the section that contained changes.
        /// </summary>
        public string SectionName
        {
            get;
            private set;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ConfigurationChangedEventArgs"/> class with 
        /// a given configuration file name.
        /// </summary>
        /// <param name="configurationSource">The location of the configuration source that had it's settings modified.</param>
        public ConfigurationChangedEventArgs(string configurationSource)
        {
            // SectionName stays null with this constructor, so handlers must allow for a change
            // that names no section.
            this.ConfigurationSource = configurationSource;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ConfigurationChangedEventArgs"/> class with 
        /// a given configuration file name and section name.
        /// </summary>
        /// <param name="configurationSource">The location of the configuration source that had it's settings modified.</param>
        /// <param name="sectionName">The configuration section that was removed.</param>
        public ConfigurationChangedEventArgs(string configurationSource, string sectionName)
        {
            // Both values are passed as given; a null file name reaches handlers as null even
            // though the controller treats it as the empty string.
            this.ConfigurationSource = configurationSource;
            this.SectionName = sectionName;
        }
    }
}
