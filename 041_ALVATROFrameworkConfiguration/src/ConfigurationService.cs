using System;
using System.Configuration;
using System.Linq;

using ALVATRO.Framework.Configuration.Exceptions;
using ALVATRO.ToolPattern;
using ALVATRO.Framework.Configuration.DomainModel;
using ALVATRO.Framework.Configuration.Data;
using ALVATRO.ToolPattern.ServiceModel;

namespace ALVATRO.Framework.Configuration
{
    /// <summary>
    /// This class defines a service the allows to interact
    /// with an application configuration files.
    /// </summary>
    public class ConfigurationService :ServiceBase, IConfigurationService, IDisposable
    {
        /// <summary>
        /// All cached configurations and section-to-file mappings live behind this controller, so
        /// Reset and every lookup share one cache per service instance.
        /// </summary>
        private readonly ConfigurationController controller;

        /// <summary>
        /// Occurs when configuration is about to change.
        /// </summary>
        public event EventHandler<ConfigurationChangingEventArgs> ConfigurationChanging;

        /// <summary>
        /// Occurs after configuration change is completed.
        /// </summary>
        public event EventHandler<ConfigurationChangedEventArgs> ConfigurationChanged;

        /// <summary>
        /// Initializes a new instance of the <see cref="ConfigurationService"/> class.
        /// </summary>
        public ConfigurationService()
        {
            this.controller = new ConfigurationController(new ConfigurationDataStore());
        }

        /// <summary>
        /// Gets the configuration section that has the specified section name and file name.
        /// </summary>
        /// <param name="sectionName">Name of the section to retrieve.</param>
        /// <param name="fileName">  The location of the configuration source file that contains the configuration section.</param>
        /// <returns>The configuration section</returns>
        public object GetSection(string sectionName, string fileName)
        {
            Requires.NotNullOrEmpty(sectionName, "sectionName");

            return this.controller.GetSection(sectionName, fileName);
        }

        /// <summary>
        /// Gets the section that the defined by a specific type. 
        /// </summary>
        /// <typeparam name="T">The type of configuration section that was defined.</typeparam>
        /// <returns>The configuration section</returns>
        public T GetSection<T>() where T : ConfigurationSection
        {
            // An empty file name is used as the key here, so only sections of the configuration
            // stored under the empty name are searched; the first section whose exact runtime type
            // is T wins, and subclasses of T do not match.
            ConfigurationSection section = this.controller.GetSections(string.Empty, sect => sect.GetType() == typeof(T)).FirstOrDefault();
            if (section != null)
            {
                // Overwrite is forced so the found section is registered as a mapping even if it
                // already exists; this does not raise the changing or changed events and does not
                // save.
                this.controller.AddSection(section, section.SectionInformation.SectionName, string.Empty, true);
                return (T)section;
            }

            // Returns null when no section of type T is loaded, rather than throwing.
            return default(T);
        }

        /// <summary>
        /// Gets the configuration section that has the specified section name and file name.
        /// </summary>
        /// <typeparam name="T">Configuration type</typeparam>        
        /// <param name="sectionName">Name of the section to retrieve.</param>
        /// <param name="fileName">  The location of the configuration source file that contains 
        /// the configuration section.</param>
        /// <returns>The configuration section</returns>
        public T GetSection<T>(string sectionName, string fileName) where T : ConfigurationSection
        {
            // The cast throws InvalidCastException if the stored section is of another type, and
            // yields null when the section is not found.
            return (T)this.GetSection(sectionName, fileName);
        }

        /// <summary>
        /// Adds a configuration section to the configuration file associated with a given file name.
        /// </summary>
        /// <param name="section">the section to be added.</param>
        /// <param name="sectionName">Name of the section to add.</param>
        /// <param name="fileName">  The location of the configuration source file where to add the section</param>
        public void AddSection(ConfigurationSection section, string sectionName, string fileName)
        {
            this.AddSection(section, sectionName, fileName, false);
        }

        /// <summary>
        /// Adds a configuration section to the configuration file associated with a given file name.
        /// </summary>
        /// <param name="section">the section to be added.</param>
        /// <param name="sectionName">Name of the section to add.</param>
        /// <param name="fileName">  The location of the configuration source file where to add the section</param>
        /// <param name="forceOverwrite">Indicates if the section can be over written in case it already exists.</param>
        public void AddSection(ConfigurationSection section, string sectionName, string fileName, bool forceOverwrite)
        {
            Requires.NotNull(section, "section");
            Requires.NotNullOrEmpty(sectionName, "sectionName");

            ConfigurationChangingEventArgs args = new ConfigurationChangingEventArgs(fileName, sectionName);
            // Handlers run before anything is touched, so setting Cancel leaves both the cache and
            // the file unchanged and no changed event follows.
            this.OnConfigurationChanging(args);

            if (!args.Cancel)
            {
                this.controller.AddSection(section, sectionName, fileName, forceOverwrite);

                // Saving follows the add directly, so every accepted add is written at once; if
                // the add throws, nothing is saved and no changed event is raised.
                this.controller.SaveConfiguration(fileName);

                this.OnConfigurationChanged(fileName, sectionName);
            }
        }

        /// <summary>
        /// Removes the configuration section that has the specified section name and file name.
        /// </summary>
        /// <param name="sectionName">Section name of the section to remove.</param>
        /// <param name="fileName">  The location of the configuration source file that should
        /// get the configuration section removed.</param>
        public void RemoveSection(string sectionName, string fileName)
        {
            Requires.NotNullOrEmpty(sectionName, "sectionName");

            ConfigurationChangingEventArgs args = new ConfigurationChangingEventArgs(fileName, sectionName);
            this.OnConfigurationChanging(args);

            if (!args.Cancel)
            {
                // The controller removes only sections it already maps; an unmapped name is
                // skipped silently, yet the save and the changed event still run.
                this.controller.RemoveSection(sectionName, fileName);

                this.controller.SaveConfiguration(fileName);

                this.OnConfigurationChanged(fileName, sectionName);
            }
        }

        /// <summary>
        /// persist the changes in one section
        /// </summary>
        /// <param name="section">configuration section</param>
        /// <param name="forceOverwrite">indicates if the section can be overwritten if already exists</param>
        public void SaveSection(ConfigurationSection section, bool forceOverwrite)
        {
            // The edit always reports a change, so the section is always saved and the changed
            // event is always raised unless a handler cancels.
            this.EditSection(section, forceOverwrite, info => true);
        }

        /// <summary>
        /// Protects the a section based in a given protection provider
        /// </summary>
        /// <param name="section">the section to be protected</param>
        /// <param name="protectionProvider">the protection provider name</param>
        public void ProtectSection(ConfigurationSection section, string protectionProvider)
        {
            this.EditSection(section, true, info =>
                {
                    // Already protected sections, or those whose AllowLocation is false, are left
                    // alone, and then nothing is saved and no changed event is raised.
                    if(!info.IsProtected && info.AllowLocation)
                    {
                        info.ProtectSection(protectionProvider);
                        return true;
                    }

                    return false;
                });
        }

        /// <summary>
        /// Removes the protection in a given section.
        /// </summary>
        /// <param name="section">the section to be removed the protection</param>
        public void UnprotectSection(ConfigurationSection section)
        {
            this.EditSection(section, true, info =>
            {
                    info.UnprotectSection();
                    // Forcing the declaration keeps the section's declaration in the saved file
                    // after protection is removed.
                    info.ForceDeclaration(true);
                    return true;                    
            });
        }

        /// <summary>
        /// Reload the section from the physical data store file
        /// </summary>
        /// <param name="sectionName">the name of the section to refresh</param>
        public void RefreshSection(string sectionName)
        {
            // This refreshes only the application's own ConfigurationManager cache, not the
            // configurations or mappings cached by the controller.
            ConfigurationManager.RefreshSection(sectionName);
        }

        /// <summary>
        /// Reset the cached configuration section and file mapping.
        /// </summary>
        public void Reset()
        {
            // Both caches are cleared together, so no mapping is left pointing at a configuration
            // that was dropped.
            this.controller.Clear();
            this.controller.ClearSectionMapping();
        }

        /// <summary>
        /// Handles a change in the configuration file that indicates that some section is about to change.
        /// </summary>
        /// <param name="args">information about the configuration change</param>
        protected virtual void OnConfigurationChanging(ConfigurationChangingEventArgs args)
        {
            // Copying the delegate first means a handler unsubscribing between the null check and
            // the call cannot cause a null invocation.
            EventHandler<ConfigurationChangingEventArgs> configurationChanging = this.ConfigurationChanging;
            if (configurationChanging != null)
            {
                configurationChanging(this, args);
            }
        }

        /// <summary>
        /// Handles a change in the configuration file that has occured in the ConfigurationSource and in the SectionName configured.
        /// </summary>
        /// <param name="configSource">the config file name</param>
        /// <param name="sectionName">the section name</param>
        protected virtual void OnConfigurationChanged(string configSource, string sectionName)
        {
            EventHandler<ConfigurationChangedEventArgs> configurationChanged = this.ConfigurationChanged;
            if (configurationChanged != null)
            {
                configurationChanged(this, new ConfigurationChangedEventArgs(configSource, sectionName));
            }
        }

        /// <summary>
        /// Shared path for save, protect and unprotect. The file name comes from the section's
        /// mapping, so a section not obtained or added through this service throws before any event
        /// is raised.
        /// </summary>
        private void EditSection(ConfigurationSection section, bool forceSave, Func<SectionInformation,bool> editAction)
        {
            Requires.NotNull(section, "section");

            string fileName = this.controller.GetConfigurationName(section);
            SectionInformation sectionInfo = section.SectionInformation;
            string sectionName = section.SectionInformation.SectionName;

            ConfigurationChangingEventArgs args = new ConfigurationChangingEventArgs(fileName, sectionName);
            this.OnConfigurationChanging(args);

            if (!args.Cancel)
            {
                bool configurationModified = false;
                if (editAction != null)
                {
                    configurationModified = editAction(sectionInfo);
                }

                // Only an edit that reports a change leads to a save and a changed event; a null
                // editAction counts as no change.
                if (!configurationModified)
                {
                    return;
                }

                // ForceSave is set just before saving, so the section is written even when the
                // configuration sees no modification.
                sectionInfo.ForceSave = forceSave;
                this.controller.SaveConfiguration(fileName);
                this.OnConfigurationChanged(fileName, sectionName);
            }
       }


        public void Dispose()
        {
            this.Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
        }
    }
}
