using System.Threading;
using MELSALIO.Common.Interface.Product;
using MELSALIO.Common.Utilities;

namespace MELSALIO.Common.ProductCatalog.Product
{
    /// <summary>
    /// Holds a property definition; per-product values are kept in PropertyUsage, which wraps an
    /// IProperty.
    /// </summary>
    public class Property : DynamicPropertyList, IProperty
    {
        public Property()
        {
        }

        /// <summary>
        /// Name of property
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Value of property
        /// </summary>
        public string Value { get; set; }

        /// <summary>
        /// Unit of property value
        /// </summary>
        public string Unit { get; set; }

        /// <summary>
        /// Determines whether this property should only be dislayed if required 
        /// </summary>
        public bool IncludedWhenRequired { get; set; }

        /// <summary>
        /// Determines whether this property is criteria for product selection
        /// </summary>
        public bool IsCriteria { get; set; }

        /// <summary>
        /// Fallback value for property name
        /// </summary>
        public string FallbackValue { get; set; }

        /// <summary>
        /// Type of property value
        /// </summary>
        public string Type { get; set; }

        /// <summary>
        /// Name in English
        /// </summary>
        public string Translation_EN { get; set; }

        /// <summary>
        /// Name in French
        /// </summary>
        public string Translation_FR { get; set; }

        /// <summary>
        /// Name in the current culture, returns English if this particular culture is not supported by Product Library
        /// </summary>
        public string DisplayName
        {
            get
            {
                var culture = Thread.CurrentThread.CurrentCulture;
                // Only the two-letter language is checked, so every French culture such as fr-CA
                // gets the French name.
                switch ( culture.TwoLetterISOLanguageName )
                {
                    case "fr":
                        return Translation_FR;
                    // Any other language falls back to English, even if Translation_EN is null.
                    default:
                        return Translation_EN;
                }
            }
            // necessary for deserialization, and not implemented
            set { }
        }
    }
}
