/*
 * Collects the module entries of the section, creating a ModuleSettings for each child element and
 * keying it by its File value.
 */
using System.Configuration;

namespace ALVATRO.Framework.Modularity.Configuration
{
    [ConfigurationCollection(typeof(ModuleSettings))]
    public class ModuleSettingsCollection : ConfigurationElementCollection
    {
        protected override ConfigurationElement CreateNewElement()
        {
            return new ModuleSettings();
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            ModuleSettings ms = (ModuleSettings)element;
            return ms.File;
        }
    }
}
