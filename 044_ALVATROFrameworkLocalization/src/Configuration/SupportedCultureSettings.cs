namespace ALVATRO.Framework.Localization.Configuration
{
    using System.ComponentModel;
    using System.Configuration;

    using ALVATRO.ToolPattern.Configuration;

    /// <summary>
    /// A configuration element for the supported cultures.
    /// </summary>
    public class SupportedCultureSettings : ConfigurationElement
    {
        #region Static and constants

        /// <summary>
        /// Gets a value indicating the name property name.
        /// </summary>
        private const string NamePropertyName = "name";

        /// <summary>
        /// Gets the name.
        /// </summary>
        private static readonly ConfigurationProperty nameProperty;

        /// <summary>
        /// Gets the properties
        /// </summary>
        private static readonly ConfigurationPropertyCollection _properties;

        #endregion

        /// <summary>
        /// Initializes static members of the <see cref="SupportedCultureSettings"/> class.
        /// </summary>
        static SupportedCultureSettings()
        {
            // Created before the property is added; the two steps must stay in this order.
            _properties = new ConfigurationPropertyCollection();

            // These settings, not the attributes on Name, are what the base class applies: the
            // value is trimmed, must be non-empty and must be present.
            nameProperty = new ConfigurationProperty(
                NamePropertyName,
                typeof(string),
                null,
                Converters.WhiteSpaceTrimString,
                Validators.NonEmptyString,
                ConfigurationPropertyOptions.IsRequired);

            _properties.Add(nameProperty);
        }

        #region ConfigurationElement Overrides

        /// <summary>
        /// Gets the properties.
        /// </summary>
        protected override ConfigurationPropertyCollection Properties
        {
            // Returns the static collection, so the TypeConverter and StringValidator attributes
            // on Name take no part in reading the value.
            get { return _properties; }
        }

        #endregion

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        [ConfigurationProperty(NamePropertyName, IsRequired = true)]
        [TypeConverter(typeof(WhiteSpaceTrimStringConverter))]
        [StringValidator(MinLength = 2)]
        public string Name
        {
            // Returns the trimmed string, so surrounding white space in the file never reaches
            // culture lookup.
            get { return (string)this[nameProperty]; }

            set { this[nameProperty] = value; }
        }
    }
}
