using System;
using System.Configuration;

namespace ALVATRO.Framework.Configuration
{
    /// <summary>
    /// Reads, caches, edits and saves configuration sections of the program's configuration files, and tells
    /// of each change before and after it is made.
    /// </summary>
    public interface IConfigurationService
    {
        event EventHandler<ConfigurationChangingEventArgs> ConfigurationChanging;

        event EventHandler<ConfigurationChangedEventArgs> ConfigurationChanged;

        object GetSection(string sectionName, string fileName);

        T GetSection<T>() where T : ConfigurationSection;

        T GetSection<T>(string sectionName, string fileName) where T : ConfigurationSection;

        void AddSection(ConfigurationSection section, string sectionName, string fileName);

        void AddSection(ConfigurationSection section, string sectionName, string fileName, bool forceOverwrite);

        void RemoveSection(string sectionName, string fileName);

        void SaveSection(ConfigurationSection section, bool forceOverwrite);

        void ProtectSection(ConfigurationSection section, string protectionProvider);

        void UnprotectSection(ConfigurationSection section);

        void RefreshSection(string sectionName);

        void Reset();
    }
}
