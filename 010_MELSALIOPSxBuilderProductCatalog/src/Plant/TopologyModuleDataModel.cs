/*
 * Places a catalog module at a position in a topology and stands in for that module. It persists
 * the reference string, and many product properties forward to the IModule looked up from a
 * catalog shared by all instances. Option and accessory packages are kept twice: as interface
 * lists for code and as concrete-typed lists for XML. Reading an XML list stores that copy, and
 * the next read of the matching interface list appends items beyond its current count.
 * FullProductList sums the packages' product counts and then adds the module itself.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;
using MELSALIO.Common.Interface.Product;
using MELSALIO.Common.ProductCatalog.Catalog;
using MELSALIO.Common.Utilities;
using MELSALIO.PSxBuilder.Interface.Product.Module;
using MELSALIO.Common.Interface.Model;
using MELSALIO.PSxBuilder.Interface.Plant;
using MELSALIO.PSxBuilder.ProductCatalog.Catalog;
using MELSALIO.PSxBuilder.ProductCatalog.Catalog.Base;

namespace MELSALIO.PSxBuilder.ProductCatalog.Plant
{
    public partial class TopologyModuleDataModel : DynamicPropertyList, IModule, ITopologyObject
    {
        #region Constructors

        public TopologyModuleDataModel()
        {
            _AssociatedOptionList = new List<IOptionPackage>();
            _AssociatedAccessoryList = new List<IAccessoryPackage>();
            _FullProductList = new Dictionary<IProduct, int>();

            // The catalog is a static field. Only a constructor call that finds it null fetches
            // it; later instances reuse it.
            if (_CatalogInstance == null)
            {
                _CatalogInstance = CatalogManager.Instance.GetCatalog<PACCatalog>();
            }
        }

        #endregion

        private static GenericCatalog _CatalogInstance;
        private IModule _Module;
        private string _Reference;
        private Dictionary<IProduct, int> _FullProductList;

        public TopologyModuleDataModel(string reference) : this()
        {
            Reference = reference;
        }

        [XmlIgnore]
        public IModule Module
        {
            get
            {
                // A module already resolved, by the Reference setter or by an earlier read, is
                // returned without another lookup.
                if (_Module != null)
                {
                    return _Module;
                }

                // Reached when a reference is set but no module is cached. It tries only the main
                // reference, not the ruggedized fallback. Only this path copies the module's
                // PropertyList onto this object, so a module resolved by the Reference setter does
                // not copy it.
                if (_Reference != null)
                {
                    _Module = _CatalogInstance.GetProductFromReference<IModule>(_Reference);
                    PropertyList = _Module.PropertyList;
                    return _Module;
                }

                // With neither a cached module nor a reference, every property that reads Module
                // throws this exception.
                throw new Exception("Module cannot be found. Missing reference ?");
            }
        }

        public int Position { get; set; }

        private List<IOptionPackage> _AssociatedOptionList;
        private List<OptionPackageDataModel> _SerializedOptionList;
        [XmlIgnore]
        public List<IOptionPackage> AssociatedOptionList
        {
            get
            {
                // The copy is non-null only after the XML getter has run. Items the serializer
                // added past the interface list's count are appended, and then the copy is
                // dropped. For example, an empty interface list and a copy filled with two items
                // on load end with both items appended.
                if (_SerializedOptionList != null)
                {
                    AppendNewItems(_AssociatedOptionList, _SerializedOptionList);
                    _SerializedOptionList = null;
                }
                return _AssociatedOptionList;
            }
            set
            {
                _SerializedOptionList = null;
                _AssociatedOptionList = value;
            }
        }

        /// <summary>
        /// Copies source items from index target.Count onward and assumes the first target.Count
        /// items already match. A shorter source adds nothing. The cast through object lets
        /// unrelated generic types convert at run time, and it throws InvalidCastException if an
        /// item is not a TTarget.
        /// </summary>
        internal static void AppendNewItems<TTarget, TSource>(List<TTarget> target, List<TSource> source)
        {
            for (int i = target.Count; i < source.Count; i++)
            {
                target.Add((TTarget)(object)source[i]);
            }
        }

        [XmlElement("OptionPackage")]
        public List<OptionPackageDataModel> SerializedAssociatedOptionList
        {
            get
            {
                // Builds a concrete copy through the interface getter, which first flushes any
                // older copy, and keeps it. Items the serializer adds to it reach
                // AssociatedOptionList on that list's next read. Each item must be an
                // OptionPackageDataModel.
                _SerializedOptionList = AssociatedOptionList.Cast<OptionPackageDataModel>().ToList();
                return _SerializedOptionList;
            }
            set
            {
                _SerializedOptionList = null;
                _AssociatedOptionList = value.Cast<IOptionPackage>().ToList();
            }
        }

        private List<IAccessoryPackage> _AssociatedAccessoryList;
        private List<AccessoryPackageDataModel> _SerializedAccessoryList;
        [XmlIgnore]
        public List<IAccessoryPackage> AssociatedAccessoryList
        {
            get
            {
                if (_SerializedAccessoryList != null)
                {
                    // Same flush as the option list: copy items beyond the current count are
                    // appended once.
                    AppendNewItems(_AssociatedAccessoryList, _SerializedAccessoryList);
                    _SerializedAccessoryList = null;
                }
                return _AssociatedAccessoryList;
            }
            set
            {
                _SerializedAccessoryList = null;
                _AssociatedAccessoryList = value;
            }
        }

        [XmlElement("AccessoryPackage")]
        public List<AccessoryPackageDataModel> SerializedAssociatedAccessoryList
        {
            get
            {
                // Same as the option copy; every item must be an AccessoryPackageDataModel.
                _SerializedAccessoryList = AssociatedAccessoryList.Cast<AccessoryPackageDataModel>().ToList();
                return _SerializedAccessoryList;
            }
            set
            {
                _SerializedAccessoryList = null;
                _AssociatedAccessoryList = value.Cast<IAccessoryPackage>().ToList();
            }
        }

        [XmlIgnore]
        public int SlotNumber
        {
            // Reads only the cached module, so it gives 0 instead of throwing or starting a lookup
            // when no module is cached. The setter discards values.
            get { return _Module != null ? _Module.SlotNumber : 0; }
            set { }
        }


        /// <summary>
        /// Rebuilds the same dictionary on every read, so a previously returned instance reflects
        /// the latest read. The module entry stays at 1.
        /// </summary>
        [XmlIgnore]
        public Dictionary<IProduct, int> FullProductList
        {
            get
            {
                _FullProductList.Clear();
                foreach (var item in AssociatedAccessoryList)
                {
                    foreach (var productItem in item.FullProductList)
                    {
                        int count;
                        // TryGetValue leaves count at 0 for a new key, so counts for a product
                        // shared by several packages add up. For example, two accessories that
                        // each list a product twice give 4.
                        _FullProductList.TryGetValue(productItem.Key, out count);
                        _FullProductList[productItem.Key] = count + productItem.Value;
                    }
                }

                foreach (var item in AssociatedOptionList)
                {
                    foreach (var productItem in item.FullProductList)
                    {
                        int count;
                        _FullProductList.TryGetValue(productItem.Key, out count);
                        _FullProductList[productItem.Key] = count + productItem.Value;
                    }
                }

                // Assigned after the sums, so a package entry for the module's own product is
                // overwritten with 1. This also throws if Module cannot be found.
                _FullProductList[Module] = 1;

                return _FullProductList;
            }
        }

        [XmlIgnore]
        public int ChannelNumber
        {
            get { return Module.ChannelNumber; }
            // This empty setter, like the ones below, keeps the property writable for the
            // interface but discards the value; reads come from Module.
            set { }
        }

        [XmlIgnore]
        public string CategoryGroup
        {
            get { return Module.CategoryGroup; }
            set { }
        }

        [XmlIgnore]
        public string Category
        {
            get { return Module.Category; }
            set { }
        }

        [XmlIgnore]
        public string Family
        {
            get { return Module.Family; }
            set { }
        }

        public string Reference
        {
            get { return _Reference; }
            set
            {
                _Reference = value;
                // A null or empty value keeps the previously resolved module instead of clearing
                // it.
                if (string.IsNullOrEmpty(value)) return;
                // Tries the main reference first, then matches the value against the catalog's
                // RuggedizedReference field, so either kind of reference resolves. If both lookups
                // fail, _Module is null and the Module getter retries the main lookup.
                _Module = _CatalogInstance.GetProductFromReference<IModule>(_Reference) ?? _CatalogInstance.GetProductFromFieldName<IModule>("RuggedizedReference", _Reference);
            }
        }

        [XmlAttribute]
        public string RuggedizedReference
        {
            // Written as an XML attribute taken from the cached module; it is null when no module
            // is cached, and XmlSerializer then omits it. The setter ignores what is read back,
            // and a ruggedized reference stored in Reference is resolved by that setter's
            // fallback.
            get { return _Module != null ? _Module.RuggedizedReference : null; }
            set { }
        }

        [XmlIgnore]
        public string Type
        {
            get { return Module.Type; }
            set { }
        }

        [XmlIgnore]
        public string LongDescription
        {
            get { return Module.LongDescription; }
            set { }
        }

        [XmlIgnore]
        public string ShortDescription
        {
            get { return Module.ShortDescription; }
            set { }
        }

        [XmlIgnore]
        public int PowerConsumption
        {
            get { return Module.PowerConsumption; }
            set { }
        }

        [XmlIgnore]
        public string HardwareVersion
        {
            get { return Module.HardwareVersion; }
            set { }
        }

        [XmlIgnore]
        public string SoftwareVersion
        {
            get { return Module.SoftwareVersion; }
            set { }
        }

        [XmlIgnore]
        public string Image
        {
            get { return Module.Image; }
            set { }
        }

        [XmlIgnore]
        public bool Obsolete
        {
            get { return Module.Obsolete; }
            set { }
        }

        [XmlIgnore]
        public string ReplacedWith
        {
            get { return Module == null ? string.Empty : Module.ReplacedWith; }
            set { }
        }

        /// <summary>
        /// A plain stored value, neither forwarded to Module nor serialized.
        /// </summary>
        [XmlIgnore]
        public IProduct ReplacementProduct
        {
            get; set;
        }

        [XmlIgnore]
        public double Price
        {
            get { return Module.Price; }
            set { }
        }

        [XmlIgnore]
        public double NetPrice
        {
            get { return Module.NetPrice; }
        }

        [XmlIgnore]
        public string DatasheetFileName
        {
            get { return Module.DatasheetFileName; }
            set { }
        }

        [XmlIgnore]
        public int DatasheetPageNumber
        {
            get { return Module.DatasheetPageNumber; }
            set { }
        }

        [XmlIgnore]
        public string Label { get; set; }

        [XmlIgnore]
        public IProductList AccessoryList
        {
            get { return Module.AccessoryList; }
            // Unlike the empty setters above, this one writes through to the resolved module, and
            // it throws as the getter does when no module can be found.
            set { Module.AccessoryList = value; }
        }

        [XmlIgnore]
        public IProductList OptionList
        {
            get { return Module.OptionList; }
            set { Module.OptionList = value; }
        }

        /// <summary>
        /// Has no XmlIgnore, so it is read from the module on save and written into the module on
        /// load; Module must be resolvable by then.
        /// </summary>
        public bool NotSold
        {
            get { return Module.NotSold; }
            set { Module.NotSold = value; }
        }
        
        [XmlIgnore]
        public IDiscountGroup DiscountGroup
        {
            // Forwarded both ways like NotSold, but not serialized.
            get { return Module.DiscountGroup; }
            set { Module.DiscountGroup = value; }
        }
    }
}
