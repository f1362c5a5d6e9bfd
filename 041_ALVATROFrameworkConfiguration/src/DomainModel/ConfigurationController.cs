using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Linq.Expressions;

using ALVATRO.Framework.Configuration.Data;
using ALVATRO.Framework.Configuration.Exceptions;
using ALVATRO.ToolPattern;


namespace ALVATRO.Framework.Configuration.DomainModel
{
    /// <summary>
    /// Defines a class that encapsulates access to an application configuration file.
    /// </summary>
    public class ConfigurationController
    {
        /// <summary>
        /// One store holds both loaded configurations, keyed by file name, and SectionMapping
        /// entries that pair a section with its file name.
        /// </summary>
        private ConfigurationDataStore configurationDataStore; // keeps track of all the configuration objects

        /// <summary>
        /// Initializes a new instance of the <see cref="ConfigurationController"/> class.
        /// </summary>
        public ConfigurationController(ConfigurationDataStore store)
        {
            this.configurationDataStore = store;
        }

        /// <summary>
        /// Gets the sections that match a given criteria.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <param name="whereCondition">The where condition.</param>
        /// <returns>Returns all the sections that match the criteria</returns>
        public IEnumerable<ConfigurationSection> GetSections(string fileName, Func<ConfigurationSection, bool> whereCondition)
        {
            // The sequence is lazy, so the store is read on enumeration, not when this method is
            // called; a file with no loaded configuration yields nothing.
            System.Configuration.Configuration configuration = this.configurationDataStore.LoadByKey<System.Configuration.Configuration, string>(fileName);
            if (configuration != null)
            {
                // Each section is loaded by name through the same path as a single lookup, so a
                // section with a bad type fails the whole enumeration when it is reached.
                for (int i = 0; i < configuration.Sections.Count; ++i)
                {
                    string sectionName = configuration.Sections.GetKey(i);
                    ConfigurationSection section = this.GetSectionFromConfiguration(sectionName, fileName);
                    if (whereCondition(section))
                    {
                        yield return section;
                    }
                }
            }
        }

        /// <summary>
        /// Gets the section from configuration.
        /// </summary>
        /// <param name="sectionName">Name of the section.</param>
        /// <param name="fileName">Name of the file.</param>
        /// <returns>Returns the configuration section that match the public info</returns>
        public ConfigurationSection GetSectionFromConfiguration(string sectionName, string fileName)
        {
            System.Configuration.Configuration configuration = this.configurationDataStore.LoadByKey<System.Configuration.Configuration, string>(fileName);
            if (configuration != null)
            {
                return this.GetSectionFromConfiguration(configuration, sectionName);
            }

            return null;
        }


        /// <summary>
        /// Gets the section from a configuration instance.
        /// </summary>
        /// <param name="configuration">The configuration.</param>
        /// <param name="sectionName">Name of the section.</param>
        /// <returns>Returns the configuration section that match the provided configuration info given.</returns>
        private ConfigurationSection GetSectionFromConfiguration(System.Configuration.Configuration configuration, string sectionName)
        {
            try
            {
                return configuration.GetSection(sectionName);
            }
            catch (ConfigurationErrorsException ex)
            {
                if (ex.InnerException != null)
                {
                    // Only type-load and missing-file causes, typically a section type that cannot
                    // be resolved, are turned into the bad-format error; anything else is rethrown
                    // unchanged.
                    if (ex.InnerException is TypeLoadException || ex.InnerException is FileNotFoundException)
                    {
                        throw ExceptionFactory.BadFormattedSection(sectionName, ex.InnerException);
                    }
                }

                throw;
            }
        }

        /// <summary>
        /// Saves the configuration.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        public void SaveConfiguration(string fileName)
        {
            System.Configuration.Configuration configuration = this.configurationDataStore.LoadByKey<System.Configuration.Configuration, string>(fileName);
            if (configuration != null)
            {
                this.configurationDataStore.Save<System.Configuration.Configuration>(configuration);
            }
        }

        /// <summary>
        /// Clears the memory of all configuration files.
        /// </summary>
        public void Clear()
        {
            // The list is built first so that deleting does not change the collection while it is
            // being enumerated.
            var configs = this.configurationDataStore.LoadAll<System.Configuration.Configuration>(config => true).ToList();
            configs.ForEach(config =>
            {
                this.configurationDataStore.Delete<System.Configuration.Configuration>(config);
            });
        }

        /// <summary>
        /// Gets the section from file.
        /// </summary>
        /// <param name="sectionName">Name of the section.</param>
        /// <param name="fileName">the file where to retrieve the section from.</param>
        /// <returns>Returns the ConfigurationSection that matches the given info</returns>
        public ConfigurationSection GetSection(string sectionName, string fileName)
        {
            Requires.NotNullOrEmpty(sectionName, "sectionName");

            // Null and empty file names are the same key, so mappings saved under one are found
            // under the other.
            fileName = fileName ?? string.Empty;

            // The cache is checked first, so a mapped section is returned even after the
            // underlying file has changed on disk until Reset is called.
            SectionMapping mapping = this.configurationDataStore.LoadAll<SectionMapping>(map => map.FileName == fileName &&
                map.Section.SectionInformation.SectionName == sectionName).FirstOrDefault();

            if (mapping != null)
            {
                return mapping.Section;
            }

            // Load section manual from configuration 
            ConfigurationSection section = this.GetSectionFromConfiguration(sectionName, fileName);
            if (section != null)
            {
                // Only sections that were found are cached, so a missing section is looked up
                // again on every call.
                this.configurationDataStore.Add(new SectionMapping(section, fileName));
            }

            return section;
        }

        /// <summary>
        /// Adds a section to the configuration file associated with a given file name.
        /// </summary>
        /// <param name="section">the section to be added.</param>
        /// <param name="sectionName">Name of the section.</param>
        /// <param name="fileName">the file where to add the section to</param>
        /// <param name="forceOverwrite">Indicates if the existing section can be overwritten with the new one or not</param>
        public void AddSection(ConfigurationSection section, string sectionName, string fileName, bool forceOverwrite)
        {
                      
            Requires.NotNull(section, "section");
            Requires.NotNullOrEmpty(sectionName, "sectionName");

            // Existence is checked against the loaded configuration rather than the mapping cache,
            // so a section present in the file counts even if it was never mapped.
            ConfigurationSection existingSection = this.GetSectionFromConfiguration(sectionName, fileName);
            if (existingSection != null)
            {
                if (forceOverwrite)
                {
                    // just remove it, if add section, the section will be re added
                    this.RemoveSection(sectionName, fileName);
                    this.EditConfiguration(fileName, config =>
                    {
                        if (config.GetSection(sectionName) != null)
                        {
                            config.Sections.Remove(sectionName);
                        }
                    });
                }
                else
                {
                    throw ExceptionFactory.SectionAlreadyExists(sectionName);
                }
            }

            // The mapping is stored even when no configuration is loaded for this file, so
            // GetSection can then return a section that is not in any file.
            this.configurationDataStore.Add(new SectionMapping(section, fileName ?? string.Empty));

            this.EditConfiguration(fileName,config =>
                {
                    // Adding a section that is already declared would throw, so it is skipped when
                    // one exists.
                    if (config.GetSection(sectionName) == null)
                    {
                        config.Sections.Add(sectionName, section);
                    }
                });
        }

        /// <summary>
        /// Removes the section from file.
        /// </summary>
        /// <param name="sectionName">Name of the section.</param>
        /// <param name="fileName">Name of the file.</param>
        public void RemoveSection(string sectionName, string fileName)
        {
            Requires.NotNullOrEmpty(sectionName, "sectionName");

            fileName = fileName ?? string.Empty;

            // Removal is driven by the mapping, so a section that exists in the file but was never
            // mapped is not removed.
            SectionMapping mapping = this.configurationDataStore.LoadAll<SectionMapping>(map => map.FileName == fileName &&
                map.Section.SectionInformation.SectionName == sectionName).FirstOrDefault();

            if (mapping != null)
            {
                this.configurationDataStore.Delete(mapping);

                this.EditConfiguration(fileName, config =>
                {
                    if (config.GetSection(sectionName) != null)
                    {
                        config.Sections.Remove(sectionName);
                    }
                });
            }
        }

        internal void EditConfiguration(string fileName, Action<System.Configuration.Configuration> process)
        {
            System.Configuration.Configuration configuration = this.configurationDataStore.LoadByKey<System.Configuration.Configuration, string>(fileName);
            if (configuration != null)
            {
                process(configuration);
            }
        }

        /// <summary>
        /// Clears the section mapping.
        /// </summary>
        public void ClearSectionMapping()
        {
            var mappings = this.configurationDataStore.LoadAll<SectionMapping>(mapping => true).ToList();
            mappings.ForEach(mapping =>
            {
                this.configurationDataStore.Delete(mapping);
            });
        }

        /// <summary>
        /// Clears the configuration file associated with the provided section.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        public void ClearConfigurattion(string fileName)
        {
            // Only mappings are dropped; the loaded configuration for the file stays cached.
            var mappings =
                this.configurationDataStore.LoadAll<SectionMapping>(mapping => mapping.FileName == fileName).ToList();
            mappings.ForEach(mapping =>
                {
                    this.DeleteSection(mapping);
                });
        }

        /// <summary>
        /// Gets the name of the configuration file associated to the provided section.
        /// </summary>
        /// <param name="section">the section</param>
        /// <returns>the configuration file name</returns>
        public string GetConfigurationName(ConfigurationSection section)
        {
            Requires.NotNull(section, "section");

            // Reference equality is required: an equal but separate section instance is not found
            // and triggers the external-section error.
            Expression<Func<SectionMapping, bool>> condition = m => object.ReferenceEquals(section, m.Section);
            SectionMapping mapping = this.configurationDataStore.LoadAll<SectionMapping>(condition).FirstOrDefault();
            if (mapping == null)
            {
                throw ExceptionFactory.ExternalSection(section.SectionInformation.SectionName);
            }

            return mapping.FileName;
        }


        private void DeleteSection(SectionMapping mapping)
        {
            this.configurationDataStore.Delete(mapping);
        }
    }
}
