/*
 * Describes one module entry: a single required "file" attribute, read through File. The property
 * set is created once in the static constructor and returned by the Properties override, so this
 * is the only attribute the element declares.
 */
using System.Configuration;
using static ALVATRO.ToolPattern.Configuration.Converters;
using static ALVATRO.ToolPattern.Configuration.Validators;

namespace ALVATRO.Framework.Modularity.Configuration
{
    public class ModuleSettings : ConfigurationElement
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

        static ModuleSettings()
        {
            properties = new ConfigurationPropertyCollection();
            // WhiteSpaceTrimString converts the raw value and NonEmptyString validates it, and
            // IsRequired makes an entry without "file" fail when the section loads.
            fileProperty = new ConfigurationProperty(FilePropertyName, typeof(string), null, WhiteSpaceTrimString,
            NonEmptyString, ConfigurationPropertyOptions.IsRequired);

            properties.Add(fileProperty);
        }
    }
}
