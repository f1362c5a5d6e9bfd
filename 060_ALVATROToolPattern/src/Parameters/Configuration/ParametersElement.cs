using System.Configuration;

namespace ALVATRO.ToolPattern.Parameters.Configuration
{
    /// <summary>
    /// Configuration element listing parameters, as supplied by
    /// <see cref="IParametersConfiguration.ParametersElements"/>.
    /// </summary>
    public class ParametersElement : ConfigurationElement
    {
    }
}
