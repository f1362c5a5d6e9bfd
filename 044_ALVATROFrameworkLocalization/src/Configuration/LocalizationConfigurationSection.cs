namespace ALVATRO.Framework.Localization.Configuration
{
    using System.Configuration;

    using ALVATRO.ToolPattern.Configuration.ConfigurationAccessor;

    /// <summary>
    /// A section for the localization.
    /// </summary>
    [Unprotected]
    public class LocalizationConfigurationSection : ConfigurationSection
    {
        #region Static and constants

        /// <summary>
        /// Gets a value indicating the property name of the <see cref="SupportedCultures"/>.
        /// </summary>
        private const string SupportedCulturesPropertyName = "supportedCultures";

        /// <summary>
        /// Gets a value indicating the supported cultures the project can be localized to.
        /// </summary>
        private static readonly ConfigurationProperty supportedCulturesProperty;

        /// <summary>
        /// Gets the properties
        /// </summary>
        private static readonly ConfigurationPropertyCollection _properties;

        #endregion

        #region ConfigurationSection Overrides

        /// <summary>
        /// Gets the properties.
        /// </summary>
        protected override ConfigurationPropertyCollection Properties
        {
            // Returning the prebuilt static collection means the attribute on SupportedCultures is
            // not what defines the property.
            get { return _properties; }
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the supported cultures.
        /// </summary>
        [ConfigurationProperty(SupportedCulturesPropertyName)]
        public SupportedCultureSettingsCollection SupportedCultures
        {
            // Indexes by the static property object, so the name here must match the one
            // registered in the static constructor.
            get { return (SupportedCultureSettingsCollection)this[supportedCulturesProperty]; }

            set { this[supportedCulturesProperty] = value; }
        }

        #endregion

        /// <summary>
        /// Initializes static members of the <see cref="LocalizationConfigurationSection"/> class.
        /// </summary>
        static LocalizationConfigurationSection()
        {
            // No default value and no options, so the element may be left out of the file
            // entirely.
            supportedCulturesProperty = new ConfigurationProperty(
                    SupportedCulturesPropertyName,
                    typeof(SupportedCultureSettingsCollection),
                    null,
                    ConfigurationPropertyOptions.None);

            // Built once per type in the static constructor; the base class reads these
            // definitions through Properties instead of reflecting over attributes.
            _properties = new ConfigurationPropertyCollection();
            _properties.Add(supportedCulturesProperty);
        }
    }
}
