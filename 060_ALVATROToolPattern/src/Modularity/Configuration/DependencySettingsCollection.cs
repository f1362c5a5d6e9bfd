/*
 * Configuration collection that creates DependencySettings elements; each element's ModuleId is
 * the key the base class uses for it.
 */
namespace ALVATRO.ToolPattern.Modularity.Configuration
{
    using System.Configuration;

    [ConfigurationCollection(typeof(DependencySettings))]
    public class DependencySettingsCollection : ConfigurationElementCollection
    {
        protected override ConfigurationElement CreateNewElement()
        {
            return new DependencySettings();
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            return ((DependencySettings)element).ModuleId;
        }
    }
}
