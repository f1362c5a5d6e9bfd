/*
 * Represents a catalog product whose identity, version and category data are plain properties,
 * while descriptions and prices are worked out when read. Descriptions come first from the price
 * item that matches Reference, then from the stored value, then from the DescEN dynamic
 * properties. Price, net price and discount group come from the PriceManager and DiscountManager
 * singletons, and the matched price item is kept until the price manager reports a different file
 * hash. The replacement product and the accessory and option lists are built on first read and
 * then cached.
 */
using System.Globalization;
using System.Threading;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Product
{
    using MELSALIO.PSxBuilder.AppConverter.V2.Catalog;
    using Utilities.PriceManagers;
    using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Model;
    using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;
    using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.BaseClasses.Model;
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// Main class for products constructed from profiles
    /// </summary>
    [Serializable]
    public class Product : DynamicPropertyList, IProduct, IProductCommercialStatus, IProductDetails, IProductVersion, IProductEdition, IProductAssociation, IProductPrice, IRubbishProduct
    {
        /// <summary>
        /// SHORT or LONG joined with DESCEN gives the dynamic property names "ShortDescEN" and
        /// "LongDescEN".
        /// </summary>
        public const string SHORT = "Short";
        public const string LONG = "Long";
        public const string DESCEN = "DescEN";

        private string _label;
        [XmlIgnore]
        public string Label { get => _label; set => _label = value; }
        private string _reference;
        public string Reference { get => _reference; set => _reference = value; }
        private string _ruggedizedReference;
        public string RuggedizedReference { get => _ruggedizedReference; set => _ruggedizedReference = value; }
        private int _powerConsumption;
        public int PowerConsumption { get => _powerConsumption; set => _powerConsumption = value; }
        private string _hardwareVersion;
        public string HardwareVersion { get => _hardwareVersion; set => _hardwareVersion = value; }
        private string _softwareVersion;
        public string SoftwareVersion { get => _softwareVersion; set => _softwareVersion = value; }
        private bool _obsolete;
        public bool Obsolete { get => _obsolete; set => _obsolete = value; }
        private string _replacedWith;
        [XmlIgnore]
        public string ReplacedWith { get => _replacedWith; set => _replacedWith = value; }
        [XmlIgnore]
        public IProduct ReplacementProduct
        {
            // When ReplacedWith is empty, null is returned; otherwise the first product found is
            // cached, and a null result is looked up again on the next read.
            get {
                if (string.IsNullOrEmpty(ReplacedWith))
                    return null;
                else if (_replacementProduct != null)
                    return _replacementProduct;

                // The cache is not cleared if ReplacedWith later changes to another non-empty
                // value.
                return _replacementProduct = CatalogManager.Instance.GetProductFromReference(ReplacedWith);
            }
        }
        private IProduct _replacementProduct = null;
        private bool _notSold;
        public bool NotSold { get => _notSold; set => _notSold = value; }
        private string _image;
        public string Image { get => _image; set => _image = value; }
        private string _datasheetFileName;
        public string DatasheetFileName { get => _datasheetFileName; set => _datasheetFileName = value; }
        private int _datasheetPageNumber;
        public int DatasheetPageNumber { get => _datasheetPageNumber; set => _datasheetPageNumber = value; }
        private string[] _categories;
        public string[] Categories { get => _categories; set => _categories = value; }
        private string _areaCategoryGroup;
        public string AreaCategoryGroup { get => _areaCategoryGroup; set => _areaCategoryGroup = value; }
        private string _areaCategory;
        public string AreaCategory { get => _areaCategory; set => _areaCategory = value; }
        private string _shortDescription;
        public string ShortDescription
        {
            // The price item's designation wins when it is not blank; after it comes the stored
            // value, then the ShortDescEN property.
            get {
                IPriceItemDataModel priceDM = CurrentPriceItem;
                if (priceDM != null && !String.IsNullOrWhiteSpace(priceDM.Designation)) return priceDM.Designation;
                else if (String.IsNullOrEmpty(_shortDescription)) return GetDescription(true);
                else return _shortDescription;
            }
            set { _shortDescription = value; }
        }
        private string _longDescription;
        public string LongDescription
        {
            // Same order as ShortDescription, using the price item's LongDescription and then the
            // LongDescEN property.
            get {
                IPriceItemDataModel priceDM = CurrentPriceItem;
                if (priceDM != null && !String.IsNullOrWhiteSpace(priceDM.LongDescription)) return priceDM.LongDescription;
                else if (String.IsNullOrEmpty(_longDescription)) return GetDescription(false);
                else return _longDescription;
            }
            set { _longDescription = value; }
        }

        /// <summary>
        /// Every culture, English or not, currently resolves to the DescEN property.
        /// </summary>
        private string GetDescription(bool isShortDescription)
        {
            string pDescrip = (isShortDescription ? SHORT : LONG);
            CultureInfo currentCulture = Thread.CurrentThread.CurrentCulture;

            switch (currentCulture.TwoLetterISOLanguageName)
            {
                case "en":
                    return GetPropertyValue(pDescrip + DESCEN);
            }

            return GetPropertyValue(pDescrip + DESCEN);
        }

        private string _categoryGroup;
        public string CategoryGroup { get => _categoryGroup; set => _categoryGroup = value; }
        private string _category;
        public string Category { get => _category; set => _category = value; }
        private string _family;
        public string Family { get => _family; set => _family = value; }
        private string _type;
        public string Type { get => _type; set => _type = value; }

        // ----------------------
        // Interfaces
        // ----------------------
        // - IProductAssociation
        [XmlIgnore]
        public IProductList AccessoryList {
            // The list is made on first read, and its available query comes from the
            // AvailableAccessoriesQuery dynamic property when that exists.
            get {
                if (_accessories != null)
                    return _accessories;

                _accessories = new ProductList();
                string availableAccessoriesQuery = null;
                if (TryGetPropertyValue("AvailableAccessoriesQuery", out availableAccessoriesQuery))
                    _accessories.ListAvailableQuery = availableAccessoriesQuery;

                return _accessories;
            }

            // Setting null makes the next read build a new, empty list.
            set {
                _accessories = value;
            }
        }
        private IProductList _accessories = null;

        [XmlIgnore]
        public IProductList OptionList {
            // Built the same way as AccessoryList, using the AvailableOptionsQuery property.
            get {
                if (_options == null) {
                    _options = new ProductList();
                    string availableOptionsQuery = null;
                    if (TryGetPropertyValue("AvailableOptionsQuery", out availableOptionsQuery))
                        _options.ListAvailableQuery = availableOptionsQuery;
                }

                return _options;
            }

            set {
                _options = value;
            }
        }
        private IProductList _options = null;

        // - IProductPrice
        private IPriceItemDataModel _priceItem = null;
        /// <summary>
        /// The price lookup runs again only when the price manager's file hash differs from the one
        /// saved at the last lookup, so loading a new price file refreshes every product on its
        /// next read.
        /// </summary>
        private IPriceItemDataModel CurrentPriceItem {
            get {
                if (_currentPriceHash != PriceManager.Instance.PriceFileHash)
                {
                    _priceItem = PriceManager.Instance.FindPrice(Reference);
                    _currentPriceHash = PriceManager.Instance.PriceFileHash;
                }

                return _priceItem;
            }
        }
        private IDiscountGroup _discountGroup = null;
        private string _currentPriceHash = null;
        private string _currentDiscountHash = null;

        /// <summary>
        /// Gives 0 when no price item matches Reference.
        /// </summary>
        public double Price {
            get {
                return CurrentPriceItem != null ? CurrentPriceItem.LocalizedListPrice : 0;
            }
            // The empty setter gives XmlSerializer a public setter so that Price is written, while
            // deserialized values are discarded.
            set { }
        }

        [XmlIgnore]
        public IDiscountGroup DiscountGroup
        {
            // There is no discount group without a matching price item; otherwise the group is
            // matched from the price item's Code.
            get {
                if (CurrentPriceItem == null)
                    return null;

                if (PriceManager.Instance.DiscountFileHash != _currentDiscountHash)
                {
                    _discountGroup = DiscountManager.Instance.Match(CurrentPriceItem.Code);
                    _currentPriceHash = PriceManager.Instance.PriceFileHash;
                }

                return _discountGroup;
            }
            set { }
        }

        public double NetPrice {
            get {
                // A missing group, or a discount of exactly 100, returns the list price unchanged.
                if (this.DiscountGroup == null || this.DiscountGroup.Discount == 100)
                    return this.Price;

                // The discount is rounded to two decimals before it is subtracted; for example a
                // price of 650 with a 15 discount gives 650 - 97.5 = 552.5.
                return this.Price - Math.Round((this.Price / 100) * this.DiscountGroup.Discount, 2);
            }
        }
    }
}
