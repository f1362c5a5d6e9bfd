/*
 * Reads the licensing section: two required product attributes, trimmed and checked to be
 * non-empty, and two optional licence child elements, "license" and "freeLicense". The static
 * property collection returned by Properties tells the configuration system which attributes and
 * elements to parse. After reading, PostDeserialize rejects a section that holds both elements.
 * License then returns whichever element is present, checking the free one first, or null when
 * neither is, so callers must handle a missing licence.
 */
namespace ALVATRO.ToolPattern.Licensing.Configuration
{
    using System.Configuration;
    using System.Globalization;

    using ALVATRO.ToolPattern.Configuration;

    /// <summary>
    /// The "licensing" section: the product and exactly one licence element, either "license"
    /// (commercial) or "freeLicense".
    /// </summary>
    public class LicensingConfigurationSection : ConfigurationSection
    {
        private const string ProductNamePropertyName = "productName";
        private const string ProductVersionPropertyName = "productVersion";
        private const string LicensePropertyName = "license";
        private const string FreeLicensePropertyName = "freeLicense";

        /// <summary>
        /// Declared before the other properties so it exists before the static constructor fills
        /// it. Static field initializers run in textual order, before the static constructor body.
        /// </summary>
        private static readonly ConfigurationPropertyCollection properties = new ConfigurationPropertyCollection();
        private static readonly ConfigurationProperty productNameProperty = new ConfigurationProperty(ProductNamePropertyName, typeof(string), null, Converters.WhiteSpaceTrimString, Validators.NonEmptyString, ConfigurationPropertyOptions.IsRequired);
        private static readonly ConfigurationProperty productVersionProperty = new ConfigurationProperty(ProductVersionPropertyName, typeof(string), null, Converters.WhiteSpaceTrimString, Validators.NonEmptyString, ConfigurationPropertyOptions.IsRequired);
        /// <summary>
        /// Has no converter or validator because the element type parses its own attributes. An
        /// element absent from the file still yields an element object, whose IsPresent is false.
        /// </summary>
        private static readonly ConfigurationProperty licenseProperty = new ConfigurationProperty(LicensePropertyName, typeof(LicenseConfigurationElement), null, ConfigurationPropertyOptions.None);
        private static readonly ConfigurationProperty freeLicenseProperty = new ConfigurationProperty(FreeLicensePropertyName, typeof(FreeLicenseConfigurationElement), null, ConfigurationPropertyOptions.None);

        static LicensingConfigurationSection()
        {
            properties.Add(productNameProperty);
            properties.Add(productVersionProperty);
            properties.Add(licenseProperty);
            properties.Add(freeLicenseProperty);
        }

        protected override ConfigurationPropertyCollection Properties
        {
            get { return properties; }
        }

        /// <summary>
        /// Gets the product name given to the licence manager.
        /// </summary>
        public string ProductName
        {
            get { return (string)base[productNameProperty]; }
        }

        /// <summary>
        /// Gets the product version given to the licence manager.
        /// </summary>
        public string ProductVersion
        {
            get { return (string)base[productVersionProperty]; }
        }

        /// <summary>
        /// Gets the licence element present in the section (a <see cref="FreeLicenseConfigurationElement"/>
        /// for "freeLicense"), or <c>null</c> when there is none.
        /// </summary>
        public LicenseConfigurationElement License
        {
            get
            {
                // IsPresent tells an element written in the file apart from the empty default
                // instance created for an absent one, so a null check alone is not enough.
                LicenseConfigurationElement freeLicense = (LicenseConfigurationElement)base[freeLicenseProperty];
                if (freeLicense != null && freeLicense.ElementInformation.IsPresent)
                {
                    return freeLicense;
                }

                LicenseConfigurationElement license = (LicenseConfigurationElement)base[licenseProperty];
                if (license != null && license.ElementInformation.IsPresent)
                {
                    return license;
                }

                // Neither element is written in the section. The section itself still loads, so
                // deciding whether a missing licence is an error is left to the caller.
                return null;
            }
        }

        /// <summary>
        /// Rejects a section holding both licence elements, since it would be unclear which
        /// licence applies.
        /// </summary>
        protected override void PostDeserialize()
        {
            base.PostDeserialize();

            LicenseConfigurationElement license = (LicenseConfigurationElement)base[licenseProperty];
            LicenseConfigurationElement freeLicense = (LicenseConfigurationElement)base[freeLicenseProperty];
            // Example: a section with both <license .../> and <freeLicense .../> fails here, while
            // one with only <freeLicense .../> passes.
            if (license != null && license.ElementInformation.IsPresent && freeLicense != null && freeLicense.ElementInformation.IsPresent)
            {
                // The error names both conflicting elements and carries the section's source file
                // and line, so the user can locate it.
                throw new ConfigurationErrorsException(string.Format(CultureInfo.CurrentCulture, Messages.LicensingAmbiguousLicense, LicensePropertyName, FreeLicensePropertyName), ElementInformation.Source, ElementInformation.LineNumber);
            }
        }
    }
}
