using System.Configuration;

namespace ALVATRO.ToolPattern.Parameters.Configuration
{
    /// <summary>
    /// The mappings listed in a <see cref="MappingsElement"/>, keyed by parameter and scope.
    /// </summary>
    public class MappingSettingsCollection : ConfigurationElementCollection
    {
        protected override ConfigurationElement CreateNewElement()
        {
            return new MappingSettings();
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            MappingSettings mapping = (MappingSettings)element;
            return mapping.Parameter + "|" + mapping.Scope;
        }
    }
}
