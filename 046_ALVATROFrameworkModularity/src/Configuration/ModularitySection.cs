/*
 * Defines the configuration section that groups module settings: a "modules" collection of module
 * file entries and a "discovery" collection of directory entries. Both properties are registered
 * once in the static constructor, are optional and have no default value, and the getters cast the
 * stored element back to its collection type.
 */
using System.Configuration;

namespace ALVATRO.Framework.Modularity.Configuration
{
    public class ModularitySection : ConfigurationSection
    {
        private static readonly ConfigurationPropertyCollection properties;
        private static readonly ConfigurationProperty modulesProperty;

        private const string ModulesPropertyName = "modules";

        private static readonly ConfigurationProperty discoveryProperty;

        private const string DiscoveryPropertyName = "discovery";

        protected override ConfigurationPropertyCollection Properties
        {
            get { return properties; }
        }

        public ModuleSettingsCollection Modules
        {
            get { return (ModuleSettingsCollection)base[modulesProperty]; }
        }

        public DiscoverySettingsCollection Discovery
        {
            get { return (DiscoverySettingsCollection)base[discoveryProperty]; }
        }

        static ModularitySection()
        {
            properties = new ConfigurationPropertyCollection();
            // ConfigurationPropertyOptions.None leaves each collection optional, so a section may
            // carry either one, both or neither.
            modulesProperty = new ConfigurationProperty(ModulesPropertyName, typeof(ModuleSettingsCollection),
            null, ConfigurationPropertyOptions.None);
            discoveryProperty = new ConfigurationProperty(DiscoveryPropertyName, typeof(DiscoverySettingsCollection),
            null, ConfigurationPropertyOptions.None);

            properties.Add(modulesProperty);
            properties.Add(discoveryProperty);
        }
    }
}
