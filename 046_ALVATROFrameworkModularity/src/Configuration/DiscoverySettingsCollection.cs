/*
 * Holds the discovery entries of the modularity section: CreateNewElement parses each child
 * element into a DiscoverySettings, and GetElementKey keys it by its Directory. The collection
 * also carries its own required "file" attribute, exposed as File and declared once in the static
 * constructor.
 */
using System.Configuration;
using static ALVATRO.ToolPattern.Configuration.Converters;
using static ALVATRO.ToolPattern.Configuration.Validators;

namespace ALVATRO.Framework.Modularity.Configuration
{
    [ConfigurationCollection(typeof(DiscoverySettings))]
    public class DiscoverySettingsCollection : ConfigurationElementCollection
    {
        private static readonly ConfigurationPropertyCollection properties;
        private static readonly ConfigurationProperty fileProperty;

        private const string FilePropertyName = "file";

        protected override ConfigurationPropertyCollection Properties
        {
            get { return properties; }
        }

        public string File
        {
            get { return (string)base[fileProperty]; }
        }

        static DiscoverySettingsCollection()
        {
            properties = new ConfigurationPropertyCollection();
            // The same converter and validator as the directory attribute apply here, and
            // IsRequired makes a discovery element without "file" fail to load.
            fileProperty = new ConfigurationProperty(FilePropertyName, typeof(string), null, WhiteSpaceTrimString,
            NonEmptyString, ConfigurationPropertyOptions.IsRequired);

            properties.Add(fileProperty);
        }

        protected override ConfigurationElement CreateNewElement()
        {
            return new DiscoverySettings();
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            DiscoverySettings ds = (DiscoverySettings)element;
            // The key is the converted directory string, so entries are told apart only by that
            // value.
            return ds.Directory;
        }
    }
}
