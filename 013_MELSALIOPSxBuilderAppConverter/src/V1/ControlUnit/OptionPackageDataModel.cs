using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product;
using MELSALIO.PSxBuilder.AppConverter.V1.Product;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product.Option;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Plant;
using MELSALIO.PSxBuilder.AppConverter.V1.Utilities.Helpers;

namespace MELSALIO.PSxBuilder.AppConverter.V1.ControlUnit
{
    /// <summary>
    /// Option package with its accessories. FullProductList merges them into one quantity per
    /// product.
    /// </summary>
    public class OptionPackageDataModel : Package<IOption>, IOptionPackage
    {
        private Dictionary<IProduct, int> _FullProductList;
        private List<IAccessoryPackage> _AssociatedAccessoryList;
        private List<AccessoryPackageDataModel> _DeserializedAccessoryList;

        /// <summary>
        /// Constructor
        /// </summary>
        public OptionPackageDataModel()
            : base()
        {
            _AssociatedAccessoryList = new List<IAccessoryPackage>();
            _FullProductList = new Dictionary<IProduct, int>();
        }

        /// <summary>
        /// Gets the option.
        /// </summary>
        /// <value>
        /// The option.
        /// </value>
        [XmlIgnore]
        public IOption Option { get { return Object; } }

        /// <summary>
        /// Gets or sets the reference.
        /// </summary>
        /// <value>
        /// The reference.
        /// </value>
        [XmlAttribute("Reference")]
        public string Reference
        {
            get
            {
                return Object.Reference;
            }

            set
            {
                // Resolves the option from the catalog by reference. The third argument is false
                // here, while RackPackage passes true for racks.
                Object = CatalogHelper.GetProductFromReference<IOption>(value, "PACCatalog", false);
            }
        }

        /// <summary>
        /// Gets or sets the associated accessory list.
        /// </summary>
        /// <value>
        /// The associated accessory list.
        /// </value>
        [XmlIgnore]
        public List<IAccessoryPackage> AssociatedAccessoryList
        {
            get { MergeDeserializedAccessories(); return _AssociatedAccessoryList; }
            set { _DeserializedAccessoryList = null; _AssociatedAccessoryList = value; }
        }

        /// <summary>
        /// Gets or sets the serialized accessory list.
        /// </summary>
        /// <value>
        /// The serialized accessory list.
        /// </value>
        [XmlElement("AccessoryPackage")]
        public List<AccessoryPackageDataModel> SerializedAccessoryList
        {
            // Builds a new list on each read; when there are no accessories, items added to the
            // returned list are merged on the next access. Entries that are not
            // AccessoryPackageDataModel make Cast throw.
            get
            {
                MergeDeserializedAccessories();
                _DeserializedAccessoryList = _AssociatedAccessoryList.Count == 0 ? new List<AccessoryPackageDataModel>() : null;
                return _DeserializedAccessoryList ?? _AssociatedAccessoryList.Cast<AccessoryPackageDataModel>().ToList();
            }
            set { _DeserializedAccessoryList = null; _AssociatedAccessoryList = value.Cast<IAccessoryPackage>().ToList(); }
        }

        private void MergeDeserializedAccessories()
        {
            if (_DeserializedAccessoryList != null)
            {
                _AssociatedAccessoryList.AddRange(_DeserializedAccessoryList.Cast<IAccessoryPackage>());
                _DeserializedAccessoryList = null;
            }
        }

        /// <summary>
        /// Gets the full product list.
        /// </summary>
        /// <value>
        /// The full product list.
        /// </value>
        [XmlIgnore]
        public Dictionary<IProduct, int> FullProductList
        {
            get
            {
                // Sum quantities of accessories and add the option
                _FullProductList.Clear();
                foreach (IAccessoryPackage accessoryPackage in this.AssociatedAccessoryList)
                {
                    int accessoryQuantity;
                    // TryGetValue leaves the quantity at 0 for a new key, so repeated products add
                    // up. Two packages of one accessory with 2 and 3 give 5.
                    _FullProductList.TryGetValue(accessoryPackage.Object, out accessoryQuantity);
                    _FullProductList[accessoryPackage.Object] = accessoryQuantity + accessoryPackage.Quantity;
                }

                int optionQuantity;
                // The option is added last. If it also appears as an accessory, its own quantity
                // is added to that total.
                _FullProductList.TryGetValue(Option, out optionQuantity);
                _FullProductList[Option] = optionQuantity + Quantity;

                return _FullProductList;
            }
        }
    }
}
