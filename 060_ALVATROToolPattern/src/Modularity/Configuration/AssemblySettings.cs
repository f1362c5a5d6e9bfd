namespace ALVATRO.ToolPattern.Modularity.Configuration
{
    using System.Configuration;

    using ALVATRO.ToolPattern.Configuration;

    /// <summary>
    /// One assembly of a module: its file name, relative to the module's base directory. The
    /// "file" attribute is required, trimmed and must not be empty.
    /// </summary>
    public class AssemblySettings : ConfigurationElement
    {
        private static readonly ConfigurationPropertyCollection properties = new ConfigurationPropertyCollection();

        private static readonly ConfigurationProperty fileProperty = new ConfigurationProperty(FilePropertyName, typeof(string), null, Converters.WhiteSpaceTrimString, Validators.NonEmptyString, ConfigurationPropertyOptions.IsRequired);
        private const string FilePropertyName = "file";

        protected override ConfigurationPropertyCollection Properties
        {
            get
            {
                return properties;
            }
        }

        public string File
        {
            get
            {
                return (string)base[fileProperty];
            }
        }

        static AssemblySettings()
        {
            properties.Add(fileProperty);
        }
    }
}
