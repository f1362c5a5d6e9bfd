using System.Configuration;

namespace ALVATRO.ToolPattern.Parameters.Configuration
{
    /// <summary>
    /// The "parameters" section of a configuration file: its parameter mappings and its parameters.
    /// </summary>
    public class ParametersConfigurationSection : ConfigurationSection
    {
        private const string MappingsProperty = "mappings";
        private const string ParametersProperty = "parameters";

        [ConfigurationProperty(MappingsProperty)]
        public MappingsElement Mappings
        {
            get { return (MappingsElement)this[MappingsProperty]; }
        }

        [ConfigurationProperty(ParametersProperty)]
        public ParametersElement Parameters
        {
            get { return (ParametersElement)this[ParametersProperty]; }
        }
    }
}
