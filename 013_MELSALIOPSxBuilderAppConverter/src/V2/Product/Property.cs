using System;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.BaseClasses.Model;
using System.Globalization;
using System.Threading;
using System.Xml.Serialization;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Product
{
    /// <summary>
    /// Property implementation
    /// </summary>
    public class Property :  DynamicPropertyList, IProperty
    {
        #region IProperty Members
        /// <summary>
        /// Gets or sets property Name
        /// </summary>
        public string Name
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets Property Value
        /// </summary>
        public String Value
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets Unit
        /// </summary>
        public string Unit
        {
            get;
            set;
        }

        /// <summary>
        /// Indicates if property is included when property is required
        /// </summary>
        public bool IncludedWhenRequired
        {
            get;
            set;
        }

        /// <summary>
        /// Indicates If has to be a criteria
        /// </summary>
        public bool IsCriteria
        {
            get;
            set;
        }

        /// <summary>
        /// Fallback value that has to be used when a requirement item has no available product 
        /// or when no filter is appliable
        /// </summary>
        public string FallbackValue
        {
            get;
            set;
        }

        /// <summary>
        /// Field type used for epo export
        /// </summary>
        public string Type
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets english translation for DisplayName
        /// </summary>
        public string Translation_EN
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets French translation for DisplayName
        /// </summary>
        public string Translation_FR
        {
            get;
            set;
        }

        /// <summary>
        /// Gets DisplayName
        /// </summary>
        [XmlIgnore]
        public String DisplayName
        {
            // The language comes from the current thread's culture, so two threads with different
            // cultures can get different names for the same property.
            get
            {
                CultureInfo ci = Thread.CurrentThread.CurrentCulture;
                switch (ci.TwoLetterISOLanguageName)
                {
                    // Only French is matched; every other language, including an unknown one,
                    // falls back to the English text.
                    case "fr": return Translation_FR;
                    // If the chosen translation is null, DisplayName is null; there is no fallback
                    // to Name.
                    default:
                        return Translation_EN;
                }
            }
            // The setter discards its value so the property stays bindable; translations must be
            // set through Translation_EN or Translation_FR.
            set
            {
            }
        }
        #endregion
    }
}
