// Stand-in for Microsoft Enterprise Library 5 (not served by the package registry), written for this project.
using System;
using System.Collections.Generic;
using System.Configuration;

namespace Microsoft.Practices.EnterpriseLibrary.Common.Configuration
{
    /// <summary>
    /// A source of configuration sections.
    /// </summary>
    public interface IConfigurationSource : IDisposable
    {
        event EventHandler<ConfigurationSourceChangedEventArgs> SourceChanged;

        ConfigurationSection GetSection(string sectionName);

        void Add(string sectionName, ConfigurationSection configurationSection);

        void Remove(string sectionName);

        void AddSectionChangeHandler(string sectionName, ConfigurationChangedEventHandler handler);

        void RemoveSectionChangeHandler(string sectionName, ConfigurationChangedEventHandler handler);
    }

    /// <summary>
    /// Handles the change of a configuration section.
    /// </summary>
    public delegate void ConfigurationChangedEventHandler(object sender, ConfigurationChangedEventArgs e);

    /// <summary>
    /// A configuration section changed.
    /// </summary>
    public class ConfigurationChangedEventArgs : EventArgs
    {
        public ConfigurationChangedEventArgs(string sectionName)
        {
            SectionName = sectionName;
        }

        public string SectionName { get; private set; }
    }

    /// <summary>
    /// Sections of a configuration source changed.
    /// </summary>
    public class ConfigurationSourceChangedEventArgs : EventArgs
    {
        public ConfigurationSourceChangedEventArgs(IConfigurationSource configurationSource, IEnumerable<string> changedSectionNames)
        {
            ConfigurationSource = configurationSource;
            ChangedSectionNames = new List<string>(changedSectionNames ?? new string[0]).AsReadOnly();
        }

        public IConfigurationSource ConfigurationSource { get; private set; }

        public ICollection<string> ChangedSectionNames { get; private set; }
    }
}
