namespace ALVATRO.ToolPattern.Licensing.Configuration
{
    using System.Configuration;

    using ALVATRO.ToolPattern.Configuration;

    /// <summary>
    /// The licensed feature checked out at startup. Trial is off unless the attributes turn it on.
    /// </summary>
    public class LicenseConfigurationElement : ConfigurationElement
    {
        private const string FeatureNamePropertyName = "featureName";
        private const string FeatureVersionPropertyName = "featureVersion";
        private const string AllowTrialPropertyName = "allowTrial";
        private const string StartTrialPropertyName = "startTrial";

        private static readonly ConfigurationProperty featureNameProperty = new ConfigurationProperty(FeatureNamePropertyName, typeof(string), null, Converters.WhiteSpaceTrimString, Validators.NonEmptyString, ConfigurationPropertyOptions.IsRequired);
        private static readonly ConfigurationProperty featureVersionProperty = new ConfigurationProperty(FeatureVersionPropertyName, typeof(string), null, Converters.WhiteSpaceTrimString, Validators.NonEmptyString, ConfigurationPropertyOptions.IsRequired);
        private static readonly ConfigurationProperty allowTrialProperty = new ConfigurationProperty(AllowTrialPropertyName, typeof(bool), false, Converters.Boolean, null, ConfigurationPropertyOptions.None);
        private static readonly ConfigurationProperty startTrialProperty = new ConfigurationProperty(StartTrialPropertyName, typeof(bool), false, Converters.Boolean, null, ConfigurationPropertyOptions.None);

        private static readonly ConfigurationPropertyCollection properties = CreateProperties();

        protected override ConfigurationPropertyCollection Properties
        {
            get { return properties; }
        }

        /// <summary>
        /// Builds a collection holding the attributes of this element; a derived element adds its
        /// own attributes to a collection of its own.
        /// </summary>
        internal static ConfigurationPropertyCollection CreateProperties()
        {
            ConfigurationPropertyCollection result = new ConfigurationPropertyCollection();
            result.Add(featureNameProperty);
            result.Add(featureVersionProperty);
            result.Add(allowTrialProperty);
            result.Add(startTrialProperty);
            return result;
        }

        /// <summary>
        /// Gets the name of the feature checked out at startup.
        /// </summary>
        public string FeatureName
        {
            get { return (string)base[featureNameProperty]; }
        }

        /// <summary>
        /// Gets the version of the feature checked out at startup.
        /// </summary>
        public string FeatureVersion
        {
            get { return (string)base[featureVersionProperty]; }
        }

        /// <summary>
        /// Gets a value indicating whether a trial may be activated when the checkout fails.
        /// </summary>
        public bool AllowTrial
        {
            get { return (bool)base[allowTrialProperty]; }
        }

        /// <summary>
        /// Gets a value indicating whether a trial is activated before the startup checkout.
        /// </summary>
        public bool StartTrial
        {
            get { return (bool)base[startTrialProperty]; }
        }
    }
}
