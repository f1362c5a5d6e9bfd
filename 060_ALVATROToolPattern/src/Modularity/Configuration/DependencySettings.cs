namespace ALVATRO.ToolPattern.Modularity.Configuration
{
    using System.Configuration;

    using ALVATRO.ToolPattern.Configuration;

    /// <summary>
    /// One dependency of a module: the id of a module that must be running first. The "moduleId"
    /// attribute is required, trimmed and must not be empty.
    /// </summary>
    public class DependencySettings : ConfigurationElement
    {
        private static readonly ConfigurationPropertyCollection properties = new ConfigurationPropertyCollection();

        private static readonly ConfigurationProperty moduleIdProperty = new ConfigurationProperty(ModuleIdPropertyName, typeof(string), null, Converters.WhiteSpaceTrimString, Validators.NonEmptyString, ConfigurationPropertyOptions.IsRequired);
        private const string ModuleIdPropertyName = "moduleId";

        protected override ConfigurationPropertyCollection Properties
        {
            get
            {
                return properties;
            }
        }

        public string ModuleId
        {
            get
            {
                return (string)base[moduleIdProperty];
            }
        }

        static DependencySettings()
        {
            properties.Add(moduleIdProperty);
        }
    }
}
