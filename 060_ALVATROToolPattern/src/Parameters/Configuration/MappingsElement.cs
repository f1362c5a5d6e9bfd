using System.Configuration;

namespace ALVATRO.ToolPattern.Parameters.Configuration
{
    /// <summary>
    /// Configuration element listing parameter mappings, as supplied by
    /// <see cref="IParametersConfiguration.MappingsElements"/>.
    /// </summary>
    public class MappingsElement : ConfigurationElement
    {
        /// <summary>
        /// Gets the <c>add</c> entries of the element.
        /// </summary>
        [ConfigurationProperty("", IsDefaultCollection = true)]
        public MappingSettingsCollection Mappings
        {
            get { return (MappingSettingsCollection)this[""]; }
        }
    }
}
