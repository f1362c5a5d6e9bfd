/*
 * Wraps one catalog rack, found by a reference string, so it can sit in a topology with a position
 * and its own option and accessory packages, and be saved and loaded with XmlSerializer. Setting
 * Reference resolves the rack from a catalog shared by all instances. Nearly all rack properties,
 * Label included, then read through to that rack and ignore assignments. Typed twins of the
 * package lists serve the serializer, and FullProductList totals the packages' products plus the
 * rack.
 */
namespace MELSALIO.PSxBuilder.AppConverter.V2.ControlUnit
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;
    using System.Xml.Serialization;
    using V2.Utilities.BaseClasses.Model;
    using V2.Interface.Product;
    using V2.Interface.Catalog;
    using V2.Interface.Plant;
    using MELSALIO.PSxBuilder.AppConverter.V2.Catalog;
    using MELSALIO.PSxBuilder.AppConverter.V2.Catalog.Implementation;

    #endregion


    public class TopologyRackDataModel : DynamicPropertyList, IRack
    {
        #region Members

        /// <summary>
        /// Shared by every instance and fetched by the first constructor call; Rack and the
        /// Reference setter look products up in it.
        /// </summary>
        private static GenericCatalog _CatalogInstance = null;
        private IRack _Rack = null;
        /// <summary>
        /// Rebuilt on each read of FullProductList.
        /// </summary>
        private Dictionary<IProduct, int> _FullProductList = null;
        private List<IOptionPackage> _AssociatedOptionList = null;
        private List<IAccessoryPackage> _AssociatedAccessoryList = null;
        /// <summary>
        /// Holds the empty typed list last handed to the serializer, so packages it adds there can
        /// be taken over by AssociatedOptionList.
        /// </summary>
        private List<OptionPackageDataModel> _LoadedOptionList = null;
        private List<AccessoryPackageDataModel> _LoadedAccessoryList = null;
        private int _Position = 0;

        #endregion


        #region Creator

        /// <summary>
        /// Parameterless for XmlSerializer; it makes sure the shared catalog exists before
        /// Reference is assigned during loading.
        /// </summary>
        public TopologyRackDataModel()
        {
            _AssociatedOptionList = new List<IOptionPackage>();
            _AssociatedAccessoryList = new List<IAccessoryPackage>();
            _FullProductList = new Dictionary<IProduct, int>();
            if (_CatalogInstance == null)
                _CatalogInstance = CatalogManager.Instance.GetCatalog<PACCatalog>();
        }

        /// <summary>
        /// Chains to the parameterless constructor so the catalog is ready for the lookup in the
        /// Reference setter.
        /// </summary>
        public TopologyRackDataModel(string reference)
            : this()
        {
            Reference = reference;
        }

        #endregion


        #region Properties

        /// <summary>
        /// When nothing is cached, it resolves lazily by the plain reference only, without the
        /// RuggedizedReference fallback of the Reference setter and without copying a PropertyList.
        /// With no reference set it ends in the exception below.
        /// </summary>
        [XmlIgnore]
        public IRack Rack
        {
            get
            {
                if (_Rack == null)
                {
                    if (_Reference != null)
                    {
                        // Get the product from the catalog.
                        _Rack = _CatalogInstance.GetProductFromReference<IRack>(_Reference);
                        return _Rack;
                    }
                    else
                        Debug.Assert(String.IsNullOrEmpty(_Reference), "Reference not set !");
                }
                else
                    return _Rack;

                throw new Exception("Rack cannot be found. Missing reference ?");
            }
        }

        public int Position
        {
            get { return _Position; }
            set { _Position = value; }
        }


        /// <summary>
        /// Loaded packages replace the list rather than being appended. This happens only when the
        /// kept list has items and the current list is null or empty.
        /// </summary>
        [XmlIgnore]
        public List<IOptionPackage> AssociatedOptionList
        {
            get
            {
                // Example: after loading, the current list is empty and the serializer has put
                // three packages into the kept list, so those three become the current list and
                // the kept list is dropped. If the current list already held one package, the
                // three are not taken over and the kept list remains.
                if (_LoadedOptionList != null && _LoadedOptionList.Count > 0 &&
                    (_AssociatedOptionList == null || _AssociatedOptionList.Count == 0))
                {
                    _AssociatedOptionList = _LoadedOptionList.Cast<IOptionPackage>().ToList();
                    _LoadedOptionList = null;
                }
                return _AssociatedOptionList;
            }
            // Setting a list discards any kept serializer list.
            set { _AssociatedOptionList = value; _LoadedOptionList = null; }
        }

        [XmlElement("OptionPackage")]
        public List<OptionPackageDataModel> SerializedAssociatedOptionList
        {
            // Casts each package to the concrete model; other implementations make serialization
            // throw.
            // While empty, the returned list is kept so that items added to it are picked up.
            get
            {
                List<OptionPackageDataModel> list = AssociatedOptionList.Cast<OptionPackageDataModel>().ToList();
                // A non-empty result clears the kept list, so only an empty list handed out last
                // can feed packages back.
                _LoadedOptionList = list.Count == 0 ? list : null;
                return list;
            }
            // Replaces the packages with the loaded ones; value must not be null.
            set { _AssociatedOptionList = value.Cast<IOptionPackage>().ToList(); }
        }


        /// <summary>
        /// Same take-over rule as AssociatedOptionList, fed by SerializedAssociatedAccessoryList.
        /// </summary>
        [XmlIgnore]
        public List<IAccessoryPackage> AssociatedAccessoryList
        {
            get
            {
                if (_LoadedAccessoryList != null && _LoadedAccessoryList.Count > 0 &&
                    (_AssociatedAccessoryList == null || _AssociatedAccessoryList.Count == 0))
                {
                    _AssociatedAccessoryList = _LoadedAccessoryList.Cast<IAccessoryPackage>().ToList();
                    _LoadedAccessoryList = null;
                }
                return _AssociatedAccessoryList;
            }
            set { _AssociatedAccessoryList = value; _LoadedAccessoryList = null; }
        }

        [XmlElement("AccessoryPackage")]
        public List<AccessoryPackageDataModel> SerializedAssociatedAccessoryList
        {
            // Returns a copy; while empty, items added to it are picked up on the next read.
            get
            {
                // Every package must be an AccessoryPackageDataModel or the cast throws
                // InvalidCastException.
                List<AccessoryPackageDataModel> list = AssociatedAccessoryList.Cast<AccessoryPackageDataModel>().ToList();
                _LoadedAccessoryList = list.Count == 0 ? list : null;
                return list;
            }
            set { _AssociatedAccessoryList = value.Cast<IAccessoryPackage>().ToList(); }
        }

        #endregion


        #region IRackNEW Properties

        [XmlIgnore]
        public string[] BusXOnlySlots
        {
            get { return _Rack.BusXOnlySlots; }
        }

        /// <summary>
        /// Sums accessory packages first, then option packages. Example: accessory {C: 1} and
        /// option {C: 2, D: 1} give {C: 3, D: 1}.
        /// </summary>
        [XmlIgnore]
        public Dictionary<IProduct, int> FullProductList
        {
            // The dictionary is rebuilt from the package quantities on every read.
            get
            {
                _FullProductList = new Dictionary<IProduct, int>();
                foreach (IAccessoryPackage accessoryPackage in AssociatedAccessoryList)
                {
                    foreach (KeyValuePair<IProduct, int> pair in accessoryPackage.FullProductList)
                    {
                        if (_FullProductList.ContainsKey(pair.Key))
                            _FullProductList[pair.Key] += pair.Value;
                        else
                            _FullProductList.Add(pair.Key, pair.Value);
                    }
                }

                foreach (IOptionPackage optionPackage in AssociatedOptionList)
                {
                    foreach (KeyValuePair<IProduct, int> pair in optionPackage.FullProductList)
                    {
                        if (_FullProductList.ContainsKey(pair.Key))
                            _FullProductList[pair.Key] += pair.Value;
                        else
                            _FullProductList.Add(pair.Key, pair.Value);
                    }
                }

                // Assigned rather than added, so the rack counts once even if a package also
                // listed it; Rack throws here when no reference is set.
                _FullProductList[Rack] = 1;

                return _FullProductList;
            }
        }

        #endregion


        #region IRack Properties

        [XmlIgnore]
        public string CategoryGroup
        {
            get { return Rack.CategoryGroup; }
            set { }
        }

        [XmlIgnore]
        public string Category
        {
            get { return Rack.Category; }
            set { }
        }

        [XmlIgnore]
        public string Family
        {
            get { return Rack.Family; }
            set { }
        }

        private string _Reference = null;
        /// <summary>
        /// It has no XmlIgnore, so it is serialized as an element, and loading runs this setter and
        /// resolves the rack.
        /// </summary>
        public string Reference
        {
            get { return _Reference; }
            set
            {
                Debug.Assert(!String.IsNullOrEmpty(value), "Reference not set !");
                _Reference = value;
                // Null or empty values are stored without a lookup and keep any rack already
                // resolved. Otherwise the plain reference is tried first, then the
                // RuggedizedReference field.
                if (String.IsNullOrEmpty(value)) return;
                // Get the product from the catalog.
                _Rack = _CatalogInstance.GetProductFromReference<IRack>(_Reference) ??
                        _CatalogInstance.GetProductFromFieldName<IRack>("RuggedizedReference", _Reference);
            }
        }

        /// <summary>
        /// Written as an attribute from the resolved rack and null while none is resolved. Loaded
        /// values are ignored because the rack is found again through Reference.
        /// </summary>
        [XmlAttribute]
        public string RuggedizedReference
        {
            get
            {
                if (_Rack != null)
                    return _Rack.RuggedizedReference;
                return null;
            }
            set { }
        }

        [XmlIgnore]
        public string LongDescription
        {
            get { return Rack.LongDescription; }
            set { }
        }

        [XmlIgnore]
        public string ShortDescription
        {
            get { return Rack.ShortDescription; }
            set { }
        }

        [XmlIgnore]
        public string Image
        {
            get { return Rack.Image; }
            set { }
        }

        [XmlIgnore]
        public double Price
        {
            get { return Rack.Price; }
            set { }
        }

        [XmlIgnore]
        public double NetPrice
        {
            get { return Rack.NetPrice; }
        }

        [XmlIgnore]
        public string DatasheetFileName
        {
            get { return Rack.DatasheetFileName; }
            set { }
        }

        [XmlIgnore]
        public int DatasheetPageNumber
        {
            get { return Rack.DatasheetPageNumber; }
            set { }
        }

        [XmlIgnore]
        public string Version
        {
            get { return Rack.Version; }
            set { }
        }

        /// <summary>
        /// Like the other rack pass-throughs, these getter-only values need a resolvable Reference;
        /// reading them without one throws from Rack.
        /// </summary>
        [XmlIgnore]
        public bool IsEthernetRack
        {
            get { return Rack.IsEthernetRack; }
        }

        [XmlIgnore]
        public bool SupportsM340
        {
            get { return Rack.SupportsM340; }
        }

        [XmlIgnore]
        public bool SupportsM580
        {
            get { return Rack.SupportsM580; }
        }

        [XmlIgnore]
        public int SlotNumber
        {
            get {return Rack.SlotNumber;}
        }

        [XmlIgnore]
        public int MaxCurrent_3_3V
        {
            get { return Rack.MaxCurrent_3_3V; }
        }

        [XmlIgnore]
        public int MaxCurrent_24V
        {
            get { return Rack.MaxCurrent_24V; }
        }

        [XmlIgnore]
        public int MaxCurrentAsExtended_3_3V
        {
            get { return Rack.MaxCurrentAsExtended_3_3V; }
        }

        [XmlIgnore]
        public int MaxCurrentAsExtended_24V
        {
            get { return Rack.MaxCurrentAsExtended_24V; }
        }

        #endregion


        #region ITopologyObject Properties

        /// <summary>
        /// Comes from the catalog rack and assignments are ignored, so unlike the module wrapper no
        /// label is kept per instance.
        /// </summary>
        [XmlIgnore]
        public string Label
        {
            get { return Rack.Label; }
            set { }
        }

        [XmlIgnore]
        public string Type
        {
            get { return Rack.Type; }
            set { }
        }

        [XmlIgnore]
        public int PowerConsumption
        {
            get { return Rack.PowerConsumption; }
            set { }
        }

        [XmlIgnore]
        public string HardwareVersion
        {
            get { return Rack.HardwareVersion; }
            set { }
        }

        [XmlIgnore]
        public string SoftwareVersion
        {
            get { return Rack.SoftwareVersion; }
            set { }
        }

        [XmlIgnore]
        public bool Obsolete
        {
            get { return Rack.Obsolete; }
            set { }
        }

        [XmlIgnore]
        public string UnityV8_10Reference
        {
            get { return Rack.UnityV8_10Reference; }
            set { }
        }

        #endregion


        #region IProduct Properties

        /// <summary>
        /// These setters write into the catalog rack obtained through Rack, so they need a resolved
        /// rack.
        /// </summary>
        [XmlIgnore]
        public IProductList AccessoryList
        {
            get { return Rack.AccessoryList; }
            set { Rack.AccessoryList = value; }
        }

        [XmlIgnore]
        public IProductList OptionList
        {
            get { return Rack.OptionList; }
            set { Rack.OptionList = value; }
        }

        /// <summary>
        /// It is not marked XmlIgnore, so it is serialized, and loading it writes NotSold on the
        /// catalog rack through Rack.
        /// </summary>
        public bool NotSold
        {
            get { return Rack.NotSold; }
            set { Rack.NotSold = value; }
        }

        [XmlIgnore]
        public string ReplacedWith
        {
            get { return Rack.ReplacedWith; }
            set { }
        }

        [XmlIgnore]
        public IDiscountGroup DiscountGroup
        {
            get { return Rack.DiscountGroup; }
            set { Rack.DiscountGroup = value; }
        }

        /// <summary>
        /// Read from the catalog rack; assignments are ignored, so no replacement can be set on
        /// this wrapper.
        /// </summary>
        [XmlIgnore]
        public IProduct ReplacementProduct
        {
            get { return Rack.ReplacementProduct; }
            set { }
        }

        #endregion
    }
}
