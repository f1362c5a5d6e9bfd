using System.Configuration;

namespace ALVATRO.ToolPattern.Configuration
{
    /// <summary>
    /// Specifies access interface to configuration files and sections.
    /// </summary>
    public interface IConfigurationAccessor
    {
        /// <summary>
        /// Gets local configuration file structure and access.
        /// </summary>
        /// <value>A <see cref="System.Configuration.Configuration"/>.</value>
        System.Configuration.Configuration Configuration { get; }

        /// <summary>
        /// Gets the specified configuration file section, does not raise error if section not found.
        /// </summary>
        /// <param name="sectionName">Name of the configuration file section.</param>
        /// <returns>An object containing configuration file.</returns>
        object GetSection(string sectionName);

        /// <summary>
        /// Gets the specified section of configuration file, does not raise error if section not found.
        /// </summary>
        /// <typeparam name="TSection">The type of configuration file section representation expected.</typeparam>
        /// <param name="sectionName">Name of the configuration file section.</param>
        /// <returns>An object of type <typeparamref name="TSection"/> containing configuration file section.</returns>
        /// <seealso cref="ConfigurationSection"/>
        TSection GetSection<TSection>(string sectionName)
          where TSection : ConfigurationSection;

        /// <summary>
        /// Gets the section of configuration by section name.
        /// </summary>
        /// <param name="sectionName">Name of the configuration file section.</param>
        /// <param name="isRequired"><c>true</c> if requested items is required, otherwise <c>false</c>.</param>
        /// <returns>An object containing configuration file.</returns>
        object GetSection(string sectionName, bool isRequired);

        /// <summary>
        /// Gets the specified section of configuration file.
        /// </summary>
        /// <typeparam name="TSection">The type of configuration file section representation expected.</typeparam>
        /// <param name="sectionName">Name of the configuration file section.</param>
        /// <param name="isRequired"><c>true</c> if requested items is required, otherwise <c>false</c>.</param>
        /// <returns>An object of type <typeparamref name="TSection"/> containing configuration file section.</returns>
        /// <seealso cref="ConfigurationSection"/>
        TSection GetSection<TSection>(string sectionName, bool isRequired)
          where TSection : ConfigurationSection;
    };
}
