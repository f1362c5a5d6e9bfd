#region Using directives

using System;
using System.Xml.Serialization;
using MELSALIO.Common.Interface.Model;
using MELSALIO.Common.Interface.Product;
using MELSALIO.Common.ProductCatalog.Catalog;
using MELSALIO.Common.ProductCatalog.PriceManagement;
using MELSALIO.Common.Utilities;

#endregion

namespace MELSALIO.PSxBuilder.ProductCatalog.Product
{
    /// <summary>
    /// Catalogue product whose static data comes from properties, with price, discount,
    /// descriptions and replacement resolved lazily from the catalogue and price managers.
    /// </summary>
    [Serializable]
    public class Product : DynamicPropertyList, IProduct
    {
        #region Properties

        /// <summary>
        /// Display text only, never written to XML.
        /// </summary>
        [XmlIgnore] public string Label { get; set; }

        #region IProductStaticData Members

        /// <summary>
        ///   Product commercial reference.
        /// </summary>
        public string Reference { get; set; }
        /// <summary>
        /// Product rugged commercial reference.
        /// </summary>
        public string RuggedizedReference {get; set; }
        /// <summary>
        ///   Power consumption.
        /// </summary>
        public int PowerConsumption { get; set; }
        /// <summary>
        ///   Hardware version.
        /// </summary>
        public string HardwareVersion { get; set; }
        /// <summary>
        ///   Software version.
        /// </summary>
        public string SoftwareVersion { get; set; }
        /// <summary>
        ///   <c>true</c> if product is obsolete, <c>false</c> otherwise.
        /// </summary>
        public bool Obsolete { get; set; }
        /// <summary>
        /// Gets the reference of the product that replaces this product.
        /// </summary>
        /// <value>
        /// The replaced with.
        /// </value>
        [XmlIgnore] public string ReplacedWith { get; set; }
        /// <summary>
        /// Gets the product that replaces this product.
        /// Null if none.
        /// </summary>
        /// <value>
        /// The product that replaces this product.
        /// </value>
        [XmlIgnore]
        public virtual IProduct ReplacementProduct
        {
            // Resolves once and caches; an empty ReplacedWith always yields null, even if a
            // product was cached earlier.
            get
            {
                if (string.IsNullOrEmpty(this.ReplacedWith))
                {
                    return null;
                }

                if (this._replacementProduct != null)
                {
                    return this._replacementProduct;
                }

                // A null lookup result is not cached, so an unknown reference is looked up again
                // on every read.
                return this._replacementProduct = CatalogManager.Instance.GetProductFromReference(this.ReplacedWith);
            }
        }

        /// <summary>
        /// <c>true</c> if product has been not sold.
        /// </summary>
        public bool NotSold {get; set;}
        /// <summary>
        ///   Relative (or absolute) path to image file.
        /// </summary>
        public string Image { get; set; }

        /// <summary>
        /// Name of datasheet file.
        /// </summary>
        public string DatasheetFileName { get; set; }

        /// <summary>
        /// Datasheet page number.
        /// </summary>
        public int DatasheetPageNumber { get; set; }

        /// <summary>
        ///   Product categories.
        /// </summary>
        public string[] Categories { get; set; }

        /// <summary>
        /// Area category group name.
        /// </summary>
        public string AreaCategoryGroup { get; set; }

        /// <summary>
        /// Area category name.
        /// </summary>
        public string AreaCategory { get; set; }

        /// <summary>
        /// The short description.
        /// </summary>
        public string ShortDescription {
            // The price file designation wins over the stored value; the dynamic property is only
            // the last fallback.
            get
            {
                var priceData = this.CurrentPriceItem;

                // A whitespace-only designation counts as absent and falls through to the stored
                // text.
                if (priceData != null && !string.IsNullOrWhiteSpace(priceData.Designation))
                {
                    return priceData.Designation;
                }

                if (string.IsNullOrEmpty(this._shortDescription))
                {
                    return this.GetDescription(true);
                }

                return this._shortDescription;
            }

            set { this._shortDescription = value; }
        }

        /// <summary>
        /// The long description.
        /// </summary>
        public string LongDescription {
            // Same order as ShortDescription: price file long description, then stored text, then
            // dynamic property.
            get
            {
                var priceData = this.CurrentPriceItem;

                if (priceData != null && !string.IsNullOrWhiteSpace(priceData.LongDescription))
                {
                    return priceData.LongDescription;
                }

                if (string.IsNullOrEmpty(this._longDescription))
                {
                    return this.GetDescription(false);
                }

                return this._longDescription;
            }

            set { this._longDescription = value; }
        }

        /// <summary>
        /// Builds the dynamic property name from SHORT or LONG plus DESCEN, for example
        /// "ShortDescEN"; every culture currently reads the English property.
        /// </summary>
        private string GetDescription(bool isShortDescription)
        {
         
            var base_type = isShortDescription ? SHORT : LONG;
            var currentCulture = System.Threading.Thread.CurrentThread.CurrentCulture;
            switch (currentCulture.TwoLetterISOLanguageName)
            {
                case "en" : return this.GetPropertyValue($"{base_type}{DESCEN}");;
                default : return this.GetPropertyValue($"{base_type}{DESCEN}");;
            }
        }

        /// <summary>
        /// Category group name.
        /// </summary>
        public string CategoryGroup { get; set; }
        /// <summary>
        /// Category name.
        /// </summary>
        public string Category { get; set; }
        /// <summary>
        /// Product type.
        /// </summary>
        public string Type { get; set; }
        /// <summary>
        /// Family name.
        /// </summary>
        public string Family { get; set; }
        /// <summary>
        /// Type
        /// </summary>
        public const string TYPE = "Type";
        /// <summary>
        /// Short description
        /// </summary>
        public const string SHORT = "Short";
        /// <summary>
        /// Long description
        /// </summary>
        public const string LONG = "Long";
        /// <summary>
        /// English description suffix
        /// </summary>
        public const string DESCEN = "DescEN";
        
        /// <summary>
         /// Compatible product list
         /// </summary>
         [XmlIgnore]
         public IProductList AccessoryList
         {
             // Created on first read and kept; the query is set only if the product defines
             // "AvailableAccessoriesQuery".
             get
             {
                 if (this._accessories != null)
                 {
                     return this._accessories;
                 }

                 this._accessories = new ProductList();
                 
                 string query;
                 if (TryGetPropertyValue("AvailableAccessoriesQuery", out query))
                 {
                    this._accessories.ListAvailableQuery = query;
                 }
                 
                 return this._accessories;
             }

             set { this._accessories = value; }
         }

         /// <summary>
         /// Compatible options product list
         /// </summary>
         [XmlIgnore]
         public IProductList OptionList
         {
             // Lazy like AccessoryList, using "AvailableOptionsQuery" as the query property.
             get
             {
                 if (this._options == null)
                 {
                     this._options = new ProductList();
                     string query;
                     if (TryGetPropertyValue("AvailableOptionsQuery", out query))
                     {
                         this._options.ListAvailableQuery = query;
                     }
                   }

                 return this._options;
             }

             set { this._options = value; }
         }


        #endregion

        #region IProductMarketingData Members

        /// <summary>
        /// Looks up the price again only when the price file hash changes, so a reloaded price file
        /// is picked up without resetting each product.
        /// </summary>
        IPriceItemDataModel CurrentPriceItem
        {
            get
            {
                if (this._currentPriceHash != PriceManager.Instance.PriceFileHash)
                {
                    // May be null when the reference is not in the price file; callers treat null
                    // as no price.
                    this._priceItem = PriceManager.Instance.FindPrice(this.Reference);
                    this._currentPriceHash = PriceManager.Instance.PriceFileHash;
                }

                return this._priceItem;
            }
        }

        /// <summary>
        ///   Price
        /// </summary>
        public double Price
        {
            // Zero when no price item exists; the setter ignores values so the price always comes
            // from the price file.
            get
            {
                return this.CurrentPriceItem == null ? 0 : this.CurrentPriceItem.LocalizedListPrice;
            }

            set { }
        }

        /// <summary>
        /// Discount
        /// </summary>
        [XmlIgnore]
        public IDiscountGroup DiscountGroup
        {
            // Null without a price item; the match is keyed on the price item code.
            get
            {
                if (this.CurrentPriceItem == null)
                {
                    return null;
                }

                if (PriceManager.Instance.DiscountFileHash != this._currentDiscountHash)
                {
                    this._discountGroup = DiscountManager.Instance.Match(this.CurrentPriceItem.Code);
                    this._currentPriceHash = PriceManager.Instance.PriceFileHash;
                }

                return this._discountGroup;
            }

            set { }
        }

        /// <summary>
        /// Net price (price after discount is applied)
        /// </summary>
        public double NetPrice
        {
            get
            {
                // Discount is a percentage of Price, rounded to 2 decimals; for example Price 250
                // and Discount 12.5 give 250 - 31.25 = 218.75. Without a group, or when Discount
                // is 100, the list price is returned.
                return this.DiscountGroup == null || this.DiscountGroup.Discount == 100 ? this.Price : this.Price - Math.Round((this.Price / 100) * this.DiscountGroup.Discount, 2);
            }
        }

        #endregion
        private IProductList _accessories;
        private IProductList _options;

        protected IProduct _replacementProduct;
        private IPriceItemDataModel _priceItem;

        private IDiscountGroup _discountGroup;

        private string _currentPriceHash;
        private string _currentDiscountHash;
        private string _shortDescription;
        private string _longDescription;
        #endregion
    }
}
