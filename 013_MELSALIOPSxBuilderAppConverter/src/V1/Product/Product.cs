/*
 * Base product record that the accessory, device and module types extend. It holds catalog data
 * such as reference, versions, obsolescence, price, datasheet and category fields as settable
 * properties. Short and long descriptions come from an explicitly set value when that value is
 * non-empty. Otherwise they are looked up in the inherited PropertyList under a category name
 * built from the constants, such as "ShortDescEN". That lookup uses the English key whatever the
 * current thread culture is. Available accessories are exposed read-only and never as null.
 */
using System;
using System.Collections.Generic;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product.Accessory;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product;
using System.Xml.Serialization;
using System.Globalization;
using System.Linq;
using System.Threading;

namespace MELSALIO.PSxBuilder.AppConverter.V1.Product
{
    [Serializable]
    public class Product : ScopedObjectBase, IProduct
    {
        #region Constants
        /// <summary>
        /// SHORT or LONG followed by DESCEN forms the property category that GetValue searches,
        /// giving "ShortDescEN" or "LongDescEN".
        /// </summary>
        public const string SHORT = "Short";
        public const string LONG = "Long";
        public const string DESCEN = "DescEN";
        public const string OBSOLETE = "Obsolete";
        #endregion

        #region private members
        private string _shortDescription;
        private string _longDescription;
        #endregion

        #region
        /// <summary>
        /// Left out when XmlSerializer writes or reads the product.
        /// </summary>
        [XmlIgnore()]
        public string Label { get; set; }
        public string Reference { get; set; }
        public string RuggedizedReference { get; set; }
        ///<summary>
        ///Power Integer
        ///</summary>
        public int PowerConsumption { get; set; }
        public string HardwareVersion { get; set; }
        public string SoftwareVersion { get; set; }
        public bool Obsolete { get; set; }
        public string ReplacedWith { get; set; }
        public IProduct ReplacementProduct { get; set; }
        public double Price { get; set; }
        public string Image { get; set; }
        public string DatasheetFileName { get; set; }
        public int DatasheetPageNumber { get; set; }
        public string[] Categories { get; set; }
        /// <summary>
        /// Exclusive category of 'building system campaign' checkbox
        /// </summary>
        public string AreaCategoryGroup { get; set; }
        /// <summary>
        /// Scope assigned to the product - 'AreaCategoryGroup'
        /// </summary>
        public string AreaCategory { get; set; }
        /// <summary>
        /// Return the short description for the current culture
        /// </summary>
        public string ShortDescription
        {
            get
            {
                // An empty string counts as unset, so assigning "" makes the getter fall back to
                // the property list again.
                if (string.IsNullOrEmpty(_shortDescription))
                    return GetDescription(true);
                else
                    return _shortDescription;
            }

            set
            {
                _shortDescription = value;
            }
        }

        /// <summary>
        /// Returns the long description for the current cuture
        /// </summary>
        public string LongDescription
        {
            get
            {
                if (string.IsNullOrEmpty(_longDescription))
                    return GetDescription(false);
                else
                    return _longDescription;
            }
            set
            {
                _longDescription = value;
            }
        }

        private string GetDescription(bool isShortDescription)
        {
            string descriptionType = isShortDescription ? SHORT : LONG;

            CultureInfo cultureInfo = Thread.CurrentThread.CurrentCulture;
            // Both cases build the same English key, so the current culture never changes the
            // result.
            switch (cultureInfo.TwoLetterISOLanguageName)
            {
                case "en":
                    return GetValue(descriptionType + DESCEN);
                default:
                    return GetValue(descriptionType + DESCEN); //will return English;
            }
        }

        /// <summary>
        /// Return the property category value searched
        /// For example, we use this method to get English Short Description.
        /// English Short Descriptions are stored in Category "ShortDescEN"
        /// </summary>
        /// <param name="propertyCategory"></param>
        /// <returns></returns>
        private string GetValue(string propertyCategory)
        {
            // Without a property list the description is null rather than a fallback.
            if (this.PropertyList == null)
                return null;

            // Takes the first property whose Category equals the key. When none matches, it
            // returns the Value of a freshly constructed Property instead.
            return (this.PropertyList.FirstOrDefault(c => c.Category == propertyCategory) ?? new Property()).Value;
        }

        private List<IAccessory> _accessories = null;
        public IEnumerable<IAccessory> AvailableAccessories
        {
            get
            {
                // When no list is held, a new empty list is returned on each read, so callers get
                // an empty sequence rather than null.
                return _accessories ?? new List<IAccessory>();
            }
        }

        public string AvailableAccessoriesQuery { get; set; }
        public string CategoryGroup { get; set; }
        public string Category { get; set; }
        public string Family { get; set; }
        public string Type { get; set; }
        #endregion
    }
}
