/*
 * One key/value configuration element: both attributes are required strings that pass through
 * Converters.WhiteSpaceTrimString and are checked by Validators.NonEmptyString.
 */
namespace ALVATRO.ToolPattern.Modularity.Configuration
{
    using System.Configuration;

    using ALVATRO.ToolPattern.Configuration;

    public class HeaderSettings : ConfigurationElement
    {
        /// <summary>
        /// Every instance shares this set, which the static constructor fills once; Properties
        /// returns it, so these two attributes are the element's whole property set.
        /// </summary>
        private static readonly ConfigurationPropertyCollection properties = new ConfigurationPropertyCollection();

        /// <summary>
        /// Field initializers run before the static constructor, so this property exists when it is
        /// added; the name constants are compile-time values, so using them before their
        /// declarations is valid.
        /// </summary>
        private static readonly ConfigurationProperty keyProperty = new ConfigurationProperty(KeyPropertyName, typeof(string), null, Converters.WhiteSpaceTrimString, Validators.NonEmptyString, ConfigurationPropertyOptions.IsRequired);
        private const string KeyPropertyName = "key";
        private static readonly ConfigurationProperty valueProperty = new ConfigurationProperty(ValuePropertyName, typeof(string), null, Converters.WhiteSpaceTrimString, Validators.NonEmptyString, ConfigurationPropertyOptions.IsRequired);
        private const string ValuePropertyName = "value";

        protected override ConfigurationPropertyCollection Properties
        {
            get
            {
                return properties;
            }
        }

        public string Key
        {
            get
            {
                return (string)base[keyProperty];
            }
        }

        public string Value
        {
            get
            {
                return (string)base[valueProperty];
            }
        }

        static HeaderSettings()
        {
            properties.Add(keyProperty);
            properties.Add(valueProperty);
        }
    }
}
