/*
 * Configuration collection that creates HeaderSettings elements and uses each element's Key
 * attribute as its collection key.
 */
namespace ALVATRO.ToolPattern.Modularity.Configuration
{
    using System.Configuration;

    [ConfigurationCollection(typeof(HeaderSettings))]
    public class HeaderSettingsCollection : ConfigurationElementCollection
    {
        protected override ConfigurationElement CreateNewElement()
        {
            return new HeaderSettings();
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            return ((HeaderSettings)element).Key;
        }
    }
}
