using System.Configuration;

namespace ALVATRO.ToolPattern.Parameters.Configuration
{
    /// <summary>
    /// The parameters listed in a <see cref="ParametersElement"/>, keyed by name.
    /// </summary>
    public class ParameterSettingsCollection : ConfigurationElementCollection
    {
        protected override ConfigurationElement CreateNewElement()
        {
            return new ParameterSettings();
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            return ((ParameterSettings)element).Name;
        }
    }
}
