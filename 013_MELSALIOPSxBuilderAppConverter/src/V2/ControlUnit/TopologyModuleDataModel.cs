/*
 * Wraps one catalog module, found by its reference string, so it can sit in a topology with a
 * position, a label and its own option and accessory packages, and be saved and loaded with
 * XmlSerializer. Setting Reference resolves the module from a catalog shared by every instance.
 * Most product properties then read through to that module and ignore assignments. Typed twins of
 * the package lists serve the serializer, and FullProductList totals the packages' products plus
 * the module itself.
 */
namespace MELSALIO.PSxBuilder.AppConverter.V2.ControlUnit
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;
    using System.Xml.Serialization;
    using MELSALIO.PSxBuilder.AppConverter.V2.Catalog;
    using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Catalog;
    using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Plant;
    using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;
    using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product.Module;
    using MELSALIO.PSxBuilder.AppConverter.V2.Catalog.Implementation;
    using V2.Utilities.BaseClasses.Model;

    #endregion

    public class TopologyModuleDataModel : DynamicPropertyList, IModule
    {
        #region Members

        /// <summary>
        /// Static, so the first constructor call fetches one catalog and every instance reuses it;
        /// the Reference setter and the Module getter both look products up in it.
        /// </summary>
        private static GenericCatalog _CatalogInstance = null;
        private IModule _Module = null;
        private Dictionary<IProduct, int> _FullProductList = null;
        private List<IOptionPackage> _AssociatedOptionList = null;
        private List<IAccessoryPackage> _AssociatedAccessoryList = null;
        // Packages added by the serializer to the lists handed out by the serialized views.
        private List<OptionPackageDataModel> _PendingOptionList = null;
        private List<AccessoryPackageDataModel> _PendingAccessoryList = null;
        private int _Position = 0;
        private IProduct _ReplacementProduct = null;
        private string _Label = null;

        #endregion


        #region Creator

        /// <summary>
        /// Parameterless so XmlSerializer can create instances; it also makes sure the shared
        /// catalog exists before the serializer assigns Reference.
        /// </summary>
        public TopologyModuleDataModel()
        {
            _AssociatedOptionList = new List<IOptionPackage>();
            _AssociatedAccessoryList = new List<IAccessoryPackage>();
            // Kept as a field; FullProductList rebuilds it on each read.
            _FullProductList = new Dictionary<IProduct, int>();
            if (_CatalogInstance == null)
                _CatalogInstance = CatalogManager.Instance.GetCatalog<PACCatalog>();
        }

        /// <summary>
        /// Chains to the parameterless constructor first so the catalog is ready when the Reference
        /// setter does its lookup.
        /// </summary>
        public TopologyModuleDataModel(string reference)
            : this()
        {
            Reference = reference;
        }

        #endregion


        #region Properties

        /// <summary>
        /// When nothing is cached, it looks the module up lazily by the plain reference and copies
        /// its PropertyList into this object. Unlike the Reference setter, it does not also try the
        /// RuggedizedReference field. With no reference set it ends in the exception below.
        /// </summary>
        [XmlIgnore]
        public IModule Module
        {
            get
            {
                if (_Module == null)
                {
                    if (_Reference != null)
                    {
                        // Get the product from the catalog.
                        _Module = _CatalogInstance.GetProductFromReference<IModule>(_Reference);
                        PropertyList = _Module.PropertyList;

                        return _Module;
                    }
                    else
                        Debug.Assert(String.IsNullOrEmpty(_Reference), "Reference not set !");
                }
                else
                    return _Module;

                throw new Exception("Module cannot be found. Missing reference ?");
            }
        }

        public int Position
        {
            get { return _Position; }
            set { _Position = value; }
        }


        /// <summary>
        /// Before returning, appends any packages the serializer put into the list last handed out
        /// by SerializedAssociatedOptionList. Example: with no options, the serializer reads the
        /// typed view and gets an empty list that is kept as pending, then adds two packages to it;
        /// the next read here appends both and clears the pending list, giving a count of 2.
        /// </summary>
        [XmlIgnore]
        public List<IOptionPackage> AssociatedOptionList
        {
            get { if (_PendingOptionList != null) { _AssociatedOptionList.AddRange(_PendingOptionList); _PendingOptionList = null; } return _AssociatedOptionList; }
            // Replacing the list drops any pending list, so its packages are not appended to the
            // new one.
            set { _PendingOptionList = null; _AssociatedOptionList = value; }
        }

        /// <summary>
        /// Reading it first goes through AssociatedOptionList, so an earlier pending list is
        /// flushed before a new one is kept. Every package must be an OptionPackageDataModel or the
        /// cast throws InvalidCastException.
        /// </summary>
        [XmlElement("OptionPackage")]
        public List<OptionPackageDataModel> SerializedAssociatedOptionList
        {
            // Returns a new list; while empty, it is kept so that items added to it are picked up.
            get { var list = AssociatedOptionList.Cast<OptionPackageDataModel>().ToList(); _PendingOptionList = list.Count == 0 ? list : null; return list; }
            // Loading replaces the whole list with the deserialized packages; value must not be
            // null.
            set { _PendingOptionList = null; _AssociatedOptionList = value.Cast<IOptionPackage>().ToList(); }
        }


        /// <summary>
        /// Same pending-list handling as AssociatedOptionList, for accessory packages collected
        /// through SerializedAssociatedAccessoryList.
        /// </summary>
        [XmlIgnore]
        public List<IAccessoryPackage> AssociatedAccessoryList
        {
            get { if (_PendingAccessoryList != null) { _AssociatedAccessoryList.AddRange(_PendingAccessoryList); _PendingAccessoryList = null; } return _AssociatedAccessoryList; }
            set { _PendingAccessoryList = null; _AssociatedAccessoryList = value; }
        }

        /// <summary>
        /// Returns a new typed copy; every package must be an AccessoryPackageDataModel. While the
        /// copy is empty it is kept as the pending list, so packages the serializer adds to it
        /// reach AssociatedAccessoryList on its next read.
        /// </summary>
        [XmlElement("AccessoryPackage")]
        public List<AccessoryPackageDataModel> SerializedAssociatedAccessoryList
        {
            get { var list = AssociatedAccessoryList.Cast<AccessoryPackageDataModel>().ToList(); _PendingAccessoryList = list.Count == 0 ? list : null; return list; }
            set { _PendingAccessoryList = null; _AssociatedAccessoryList = value.Cast<IAccessoryPackage>().ToList(); }
        }

        #endregion


        #region IModule Properties

        /// <summary>
        /// Reads the cached field instead of Module, so it returns 0 rather than throwing or
        /// starting a lookup while no module is resolved.
        /// </summary>
        [XmlIgnore]
        public int SlotNumber
        {
            get { return (_Module != null) ? _Module.SlotNumber : 0; }
            set { }
        }

        /// <summary>
        /// Accessory packages are summed first, then option packages, with quantities added when a
        /// product repeats. Example: accessory {P: 2} and option {P: 1, Q: 3} give {P: 3, Q: 3},
        /// and then the module itself is set to 1.
        /// </summary>
        [XmlIgnore]
        public Dictionary<IProduct, int> FullProductList
        {
            // Rebuilds the dictionary from the package quantities on each read.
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

                // Assigned rather than added, so the module counts once even if a package listed
                // it; reading Module here throws when no reference is set.
                _FullProductList[Module] = 1;

                return _FullProductList;
            }
        }

        [XmlIgnore]
        public int ChannelNumber
        {
            get { return Module.ChannelNumber; }
            set { }
        }

        /// <summary>
        /// This wrapper does not compute channel-based module counts; this method and both
        /// GetMinModuleCountFromChannelNumber overloads throw NotSupportedException.
        /// </summary>
        public int GetModuleCountFromChannelNumber(int channelNumber)
        {
            throw new NotSupportedException();
        }

        public int GetMinModuleCountFromChannelNumber(int channelNumberDefined)
        {
            throw new NotSupportedException();
        }

        public int GetMinModuleCountFromChannelNumber(int channelNumberDefined, int minModuleChNumber,
                                                      int smallerModuleChNumber)
        {
            throw new NotSupportedException();
        }

        #endregion


        #region IProduct Properties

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

        private string _Reference = null;
        /// <summary>
        /// It has no XmlIgnore, so it is serialized as an element, and loading a file runs this
        /// setter and resolves the module.
        /// </summary>
        public string Reference
        {
            get { return _Reference; }
            set
            {
                Debug.Assert(!String.IsNullOrEmpty(value), "Reference not set !");
                _Reference = value;
                // A null or empty value is stored but skips the lookup, which leaves any module
                // already resolved in place. Otherwise the module is looked up by reference, and
                // if that returns null, by the RuggedizedReference field.
                if (String.IsNullOrEmpty(value)) return;
                // Get the product from the catalog.
                _Module = _CatalogInstance.GetProductFromReference<IModule>(_Reference) ??
                          _CatalogInstance.GetProductFromFieldName<IModule>("RuggedizedReference", _Reference);
            }
        }

        /// <summary>
        /// Written as an attribute from the resolved module, and null while none is resolved. The
        /// setter ignores the loaded value, which is derived again through Reference.
        /// </summary>
        [XmlAttribute]
        public string RuggedizedReference
        {
            get
            {
                if (_Module != null)
                    return _Module.RuggedizedReference;
                return null;
            }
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
            get { return (Module != null) ? Module.ReplacedWith : string.Empty; }
            set { }
        }

        [XmlIgnore]
        public IProduct ReplacementProduct
        {
            get { return _ReplacementProduct; }
            set { _ReplacementProduct = value; }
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

        #endregion


        #region ITopologyObject Properties

        /// <summary>
        /// Stored per instance rather than read from the module, so two modules with the same
        /// reference can carry different labels; it is not serialized.
        /// </summary>
        [XmlIgnore]
        public string Label
        {
            get { return _Label; }
            set { _Label = value; }
        }

        #endregion


        #region IProduct Properties

        [XmlIgnore]
        public IProductList AccessoryList
        {
            get { return Module.AccessoryList; }
            set { Module.AccessoryList = value; }
        }

        [XmlIgnore]
        public IProductList OptionList
        {
            get { return Module.OptionList; }
            set { Module.OptionList = value; }
        }

        public bool NotSold
        {
            get { return Module.NotSold; }
            set { Module.NotSold = value; }
        }

        public IDiscountGroup DiscountGroup
        {
            get { return Module.DiscountGroup; }
            set { Module.DiscountGroup = value; }
        }

        #endregion
    }
}
