using System.Configuration;
using System.Globalization;

namespace ALVATRO.ToolPattern.Configuration
{
    /// <summary>
    /// Checks shared by the configuration accessors: missing sections and section types.
    /// </summary>
    internal static class ConfigurationAccessorHelper
    {
        /// <summary>
        /// Returns the section, or <c>null</c> when it is not in the file. A section that is
        /// declared in configSections but has no element counts as missing.
        /// </summary>
        internal static object CheckSection(object section, string sectionName, bool isRequired, string source)
        {
            ConfigurationSection configurationSection = section as ConfigurationSection;
            if (configurationSection != null && !configurationSection.ElementInformation.IsPresent)
            {
                section = null;
            }

            if (section == null && isRequired)
            {
                throw new ConfigurationErrorsException(string.Format(CultureInfo.CurrentCulture, Messages.ConfigurationSectionNotFound, sectionName, source));
            }

            return section;
        }

        /// <summary>
        /// Casts the section to <typeparamref name="TSection"/>; a section of another type is an
        /// error, not a missing section.
        /// </summary>
        internal static TSection CastSection<TSection>(object section, string sectionName)
            where TSection : ConfigurationSection
        {
            if (section == null)
            {
                return null;
            }

            TSection result = section as TSection;
            if (result == null)
            {
                throw new ConfigurationErrorsException(string.Format(CultureInfo.CurrentCulture, Messages.ConfigurationSectionTypeMismatch, sectionName, section.GetType(), typeof(TSection)));
            }

            return result;
        }
    }
}
