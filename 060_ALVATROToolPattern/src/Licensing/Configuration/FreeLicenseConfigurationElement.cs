namespace ALVATRO.ToolPattern.Licensing.Configuration
{
    using System.Configuration;

    using ALVATRO.ToolPattern.Configuration;

    /// <summary>
    /// A free licence: the feature of <see cref="LicenseConfigurationElement"/> plus the activation
    /// id used to register it. Registration is required unless the attribute says otherwise.
    /// </summary>
    public class FreeLicenseConfigurationElement : LicenseConfigurationElement
    {
        private const string ActivationIdPropertyName = "activationId";
        private const string OptionalRegistrationPropertyName = "optionalRegistration";

        private static readonly ConfigurationProperty activationIdProperty = new ConfigurationProperty(ActivationIdPropertyName, typeof(string), null, Converters.WhiteSpaceTrimString, null, ConfigurationPropertyOptions.None);
        private static readonly ConfigurationProperty optionalRegistrationProperty = new ConfigurationProperty(OptionalRegistrationPropertyName, typeof(bool), false, Converters.Boolean, null, ConfigurationPropertyOptions.None);

        private static readonly ConfigurationPropertyCollection properties;

        static FreeLicenseConfigurationElement()
        {
            properties = CreateProperties();
            properties.Add(activationIdProperty);
            properties.Add(optionalRegistrationProperty);
        }

        protected override ConfigurationPropertyCollection Properties
        {
            get { return properties; }
        }

        /// <summary>
        /// Gets the activation id of the free licence, or <c>null</c> when none is configured
        /// (then the licence cannot be activated).
        /// </summary>
        public string ActivationId
        {
            get
            {
                string value = (string)base[activationIdProperty];
                return string.IsNullOrEmpty(value) ? null : value;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the user may skip the registration of the free licence.
        /// </summary>
        public bool OptionalRegistration
        {
            get { return (bool)base[optionalRegistrationProperty]; }
        }
    }
}
