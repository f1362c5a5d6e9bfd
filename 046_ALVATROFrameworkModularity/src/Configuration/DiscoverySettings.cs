/*
 * Describes one discovery entry in configuration: a single required "directory" attribute, read
 * through Directory. The property set is built once in the static constructor and shared by every
 * instance through the Properties override, so this is the only attribute the element declares.
 */
using System.Configuration;
using static ALVATRO.ToolPattern.Configuration.Converters;
using static ALVATRO.ToolPattern.Configuration.Validators;

namespace ALVATRO.Framework.Modularity.Configuration
{
    public class DiscoverySettings : ConfigurationElement
    {
        private static readonly ConfigurationPropertyCollection properties;
        private static readonly ConfigurationProperty directoryProperty;

        private const string DirectoryPropertyName = "directory";

        protected override ConfigurationPropertyCollection Properties
        {
            get { return properties; }
        }

        public string Directory
        {
            get { return (string)base[directoryProperty]; }
        }

        static DiscoverySettings()
        {
            properties = new ConfigurationPropertyCollection();
            // Arguments are name, type, no default, WhiteSpaceTrimString as converter,
            // NonEmptyString as validator and IsRequired, so an entry without "directory" fails
            // when the section loads.
            directoryProperty = new ConfigurationProperty(DirectoryPropertyName, typeof(string), null, WhiteSpaceTrimString,
            NonEmptyString, ConfigurationPropertyOptions.IsRequired);

            properties.Add(directoryProperty);
        }
    }
}
