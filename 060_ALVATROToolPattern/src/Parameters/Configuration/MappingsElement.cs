using System.Configuration;

namespace ALVATRO.ToolPattern.Parameters.Configuration
{
    /// <summary>
    /// Configuration element listing parameter mappings, as supplied by
    /// <see cref="IParametersConfiguration.MappingsElements"/>.
    /// </summary>
    public class MappingsElement : ConfigurationElement
    {
    }
}
