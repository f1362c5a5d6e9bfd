using System.Configuration;

namespace ALVATRO.ToolPattern.Parameters.Configuration
{
    /// <summary>
    /// Configuration element listing parameters, as supplied by
    /// <see cref="IParametersConfiguration.ParametersElements"/>.
    /// </summary>
    public class ParametersElement : ConfigurationElement
    {
        /// <summary>
        /// Gets the <c>add</c> entries of the element.
        /// </summary>
        [ConfigurationProperty("", IsDefaultCollection = true)]
        public ParameterSettingsCollection Parameters
        {
            get { return (ParameterSettingsCollection)this[""]; }
        }
    }
}
