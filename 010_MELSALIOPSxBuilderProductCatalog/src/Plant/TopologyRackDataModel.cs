/*
 * Wraps a catalog rack placed in a topology, keeping only its reference and position, plus the
 * option and accessory packages attached to it. Setting Reference resolves the catalog rack, and
 * nearly every product property is forwarded to that rack, so a rack built without a reference
 * throws on most reads. For XML, the package lists are read and written through the Serialized*
 * properties. While a list is empty they hand the serializer a pending list, and the next read of
 * the matching Associated* list adopts whatever was loaded into it. FullProductList merges the
 * quantities from every package and adds the rack itself once.
 */
namespace MELSALIO.PSxBuilder.ProductCatalog.Plant
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using MELSALIO.Common.Interface.Product;
    using MELSALIO.Common.ProductCatalog.Catalog;
    using MELSALIO.Common.Utilities;
    using MELSALIO.PSxBuilder.Interface.Plant;
    using MELSALIO.PSxBuilder.Interface.Product;
    using MELSALIO.PSxBuilder.ProductCatalog.Catalog;
    using MELSALIO.PSxBuilder.ProductCatalog.Catalog.Base;
    using System.Xml.Serialization;
    using MELSALIO.Common.Interface.Product;
    
    public class TopologyRackDataModel : DynamicPropertyList, IRack, ITopologyObject, IFullProductList
    {
        #region Fields

        /// <summary>
        /// Shared by every instance: the first constructor call fetches the PAC catalog, and all
        /// later instances reuse it for rack lookups.
        /// </summary>
        private static GenericCatalog _CatalogInstance;

        /// <summary>
        /// Cached catalog rack, filled by the Reference setter or lazily by the Rack getter;
        /// RuggedizedReference and BusXOnlySlots read this field directly rather than going through
        /// Rack.
        /// </summary>
        private IRack _Rack;
        private string _Reference;

        /// <summary>
        /// Reused by each read of FullProductList, which clears and refills it, so a dictionary
        /// returned earlier changes on the next read.
        /// </summary>
        Dictionary<IProduct, int> _FullProductList;

        List<IOptionPackage> _AssociatedOptionList;
        List<IAccessoryPackage> _AssociatedAccessoryList;

        /// <summary>
        /// Handed to the serializer while the matching list is empty; items it receives on load
        /// are taken into the list on its next read.
        /// </summary>
        List<OptionPackageDataModel> _PendingOptionList;
        /// <summary>
        /// Same role as the pending option list, for accessory packages.
        /// </summary>
        List<AccessoryPackageDataModel> _PendingAccessoryList;

        #endregion


        #region Constructors

        public TopologyRackDataModel()
        {
            _AssociatedOptionList = new List<IOptionPackage>();
            _AssociatedAccessoryList = new List<IAccessoryPackage>();

            _FullProductList = new Dictionary<IProduct, int>();

            if (_CatalogInstance == null)
            {
                _CatalogInstance = CatalogManager.Instance.GetCatalog<PACCatalog>();
            }
        }

        public TopologyRackDataModel(string reference)
            : this()
        {
            Reference = reference;
        }

        #endregion


        #region IRack Members

        [XmlIgnore]
        public IRack Rack
        {
            get
            {
                // Lazy path: with no cached rack but a reference, the rack is looked up by
                // reference only. The result is returned even when the lookup yields null, and a
                // null result is retried on the next read.
                if (_Rack == null)
                {
                    if (_Reference != null)
                    {
                        _Rack = _CatalogInstance.GetProductFromReference<IRack>(_Reference);

                        return _Rack;
                    }
                }
                else
                {
                    return _Rack;
                }

                // Reached only when there is neither a cached rack nor a reference, so every
                // property below that forwards to Rack throws for a rack built without a
                // reference.
                throw new Exception("Rack cannot be found. Missing reference ?");
            }
        }

        public int Position { get; set; }

        [XmlIgnore]
        public List<IOptionPackage> AssociatedOptionList
        {
            get
            {
                // Items the serializer put into the pending list are adopted once. Clearing the
                // pending list afterwards lets the next serialized read of an empty list hand out
                // a fresh one.
                if (_PendingOptionList != null && _PendingOptionList.Count > 0)
                {
                    _AssociatedOptionList = _PendingOptionList.Cast<IOptionPackage>().ToList();
                    _PendingOptionList = null;
                }
                return _AssociatedOptionList;
            }
            set
            {
                // Dropping the pending list stops leftover loaded items from replacing the
                // assigned list on the next read.
                _PendingOptionList = null;
                _AssociatedOptionList = value;
            }
        }

        [XmlElement("OptionPackage")]
        public List<OptionPackageDataModel> SerializedAssociatedOptionList
        {
            get
            {
                // While the list is empty the pending list is returned so that items added on load
                // are kept; otherwise a new list is returned and items added to it are not kept.
                if (AssociatedOptionList.Count == 0)
                {
                    if (_PendingOptionList == null) _PendingOptionList = new List<OptionPackageDataModel>();
                    return _PendingOptionList;
                }
                // Enumerable.Cast converts element by element, so a package that is not an
                // OptionPackageDataModel raises InvalidCastException here.
                return _AssociatedOptionList.Cast<OptionPackageDataModel>().ToList();
            }

            set
            {
                // Enumerable.Cast throws ArgumentNullException on a null source, so a null list is
                // not accepted.
                _AssociatedOptionList = value.Cast<IOptionPackage>().ToList();
                _PendingOptionList = null;
            }
        }

        [XmlIgnore] 
        public List<IAccessoryPackage> AssociatedAccessoryList
        {
            get
            {
                // Same one-time adoption of loaded items as for the option list.
                if (_PendingAccessoryList != null && _PendingAccessoryList.Count > 0)
                {
                    _AssociatedAccessoryList = _PendingAccessoryList.Cast<IAccessoryPackage>().ToList();
                    _PendingAccessoryList = null;
                }
                return _AssociatedAccessoryList;
            }
            set
            {
                _PendingAccessoryList = null;
                _AssociatedAccessoryList = value;
            }
        }

        [XmlElement("AccessoryPackage")]
        public List<AccessoryPackageDataModel> SerializedAssociatedAccessoryList
        {
            get
            {
                // As for options, the pending list is handed out only while the accessory list is
                // empty, so items added on load are kept.
                if (AssociatedAccessoryList.Count == 0)
                {
                    if (_PendingAccessoryList == null) _PendingAccessoryList = new List<AccessoryPackageDataModel>();
                    return _PendingAccessoryList;
                }
                return _AssociatedAccessoryList.Cast<AccessoryPackageDataModel>().ToList();
            }

            set
            {
                // As with options, a null value makes Enumerable.Cast throw, and a mismatched
                // element throws when it is later cast back.
                _AssociatedAccessoryList = value.Cast<IAccessoryPackage>().ToList();
                _PendingAccessoryList = null;
            }
        }

        #endregion


        [XmlIgnore]
        public string[] BusXOnlySlots
        {
            get
            {
                return _Rack.BusXOnlySlots;
            }
        }


        [XmlIgnore]
        public Dictionary<IProduct, int> FullProductList
        {
            get
            {
                // Starts from empty on every read, so totals never accumulate across reads.
                _FullProductList.Clear();

                // Accessories
                foreach (IAccessoryPackage accessoryPackage in AssociatedAccessoryList)
                {
                    foreach (KeyValuePair<IProduct, int> accessory in accessoryPackage.FullProductList)
                    {
                        int accessoryCount;
                        _FullProductList.TryGetValue(accessory.Key, out accessoryCount);
                        // Missing keys read as 0 through TryGetValue, so counts add up across
                        // packages: a product listed with 2 in one accessory package and 3 in
                        // another ends at 5.
                        _FullProductList[accessory.Key] = accessoryCount + accessory.Value;
                    }
                }

                // Options
                foreach (IOptionPackage optionPackage in AssociatedOptionList)
                {
                    foreach (KeyValuePair<IProduct, int> option in optionPackage.FullProductList)
                    {
                        int optionCount;
                        _FullProductList.TryGetValue(option.Key, out optionCount);
                        // Options add onto the same totals, so a product found in both an
                        // accessory package and an option package gets the sum of both.
                        _FullProductList[option.Key] = optionCount + option.Value;
                    }
                }

                // Rack
                _FullProductList[this.Rack] = 1;

                // The rack was entered last with a count of 1, overwriting any count a package
                // gave the same product; reading Rack there throws when no reference is set.
                return _FullProductList;
            }
        }

        #region IRubbishProduct Members

        /// <summary>
        /// From here on, the descriptive properties forward to Rack and throw when no reference is
        /// set. Their setters discard the value, so each one always reflects the catalog rack.
        /// </summary>
        [XmlIgnore]
        public string CategoryGroup
        {
            get
            {
                return Rack.CategoryGroup;
            }
            set
            {
                ;
            }
        }

        [XmlIgnore]
        public string Category
        {
            get
            {
                return Rack.Category;
            }
            set
            {
                ;
            }
        }

        [XmlIgnore]
        public string Family
        {
            get
            {
                return Rack.Family;
            }
            set
            {
                ;
            }
        }


        /// <summary>
        /// Not marked XmlIgnore, so it is serialized, and assigning it on load resolves the rack.
        /// </summary>
        public string Reference
        {
            get
            {
                return _Reference;
            }
            set
            {
                _Reference = value;

                // A null or empty reference skips the lookup and leaves any previously cached rack
                // in place.
                if (string.IsNullOrEmpty(value)) return;

                // Looked up by reference first; if nothing matches, the value is tried against the
                // RuggedizedReference field, so either form resolves to the catalog rack.
                _Rack = _CatalogInstance.GetProductFromReference<IRack>(_Reference) ?? _CatalogInstance.GetProductFromFieldName<IRack>("RuggedizedReference", _Reference);
            }
        }


        /// <summary>
        /// Written as an attribute taken from the cached rack, or null when none is cached; on load
        /// the value is discarded, since the rack comes from Reference.
        /// </summary>
        [XmlAttribute]
        public string RuggedizedReference
        {
            get
            {
                return _Rack == null ? null : _Rack.RuggedizedReference;
            }
            set
            {
                ;
            }
        }

        [XmlIgnore]
        public string LongDescription
        {
            get
            {
                return Rack.LongDescription;
            }
            set
            {
                ;
            }
        }

        [XmlIgnore]
        public string ShortDescription
        {
            get
            {
                return Rack.ShortDescription;
            }
            set
            {
                ;
            }
        }

        [XmlIgnore]
        public string Image
        {
            get
            {
                return Rack.Image;
            }
            set
            {
                ;
            }
        }

        [XmlIgnore]
        public double Price
        {
            get
            {
                return Rack.Price;
            }
            set
            {
                ;
            }
        }

        [XmlIgnore]
        public double NetPrice
        {
            get
            {
                return Rack.NetPrice;
            }
        }

        [XmlIgnore]
        public string DatasheetFileName
        {
            get
            {
                return Rack.DatasheetFileName;
            }
            set
            {
                ;
            }
        }

        [XmlIgnore]
        public int DatasheetPageNumber
        {
            get
            {
                return Rack.DatasheetPageNumber;
            }
            set
            {
                ;
            }
        }

        [XmlIgnore]
        public string Version
        {
            get
            {
                return Rack.Version;
            }
            set
            {
                ;
            }
        }

        [XmlIgnore]
        public bool IsEthernetRack
        {
            get
            {
                return Rack.IsEthernetRack;
            }
        }

        [XmlIgnore]
        public bool SupportsM340
        {
            get
            {
                return Rack.SupportsM340;
            }
        }

        [XmlIgnore]
        public bool SupportsM580
        {
            get
            {
                return Rack.SupportsM580;
            }
        }

        [XmlIgnore]
        public int SlotNumber
        {
            get
            {
                return Rack.SlotNumber;
            }
        }

        [XmlIgnore]
        public int MaxCurrent_3_3V
        {
            get
            {
                return Rack.MaxCurrent_3_3V;
            }
        }

        [XmlIgnore]
        public int MaxCurrent_24V
        {
            get
            {
                return Rack.MaxCurrent_24V;
            }
        }

        [XmlIgnore]
        public int MaxCurrentAsExtended_3_3V
        {
            get
            {
                return Rack.MaxCurrentAsExtended_3_3V;
            }
        }

        [XmlIgnore]
        public int MaxCurrentAsExtended_24V
        {
            get
            {
                return Rack.MaxCurrentAsExtended_24V;
            }
        }

        [XmlIgnore]
        public string Label
        {
            get
            {
                return Rack.Label;
            }
            set
            {
                ;
            }
        }

        [XmlIgnore]
        public string Type
        {
            get
            {
                return Rack.Type;
            }
            set
            {
                ;
            }
        }

        [XmlIgnore]
        public int PowerConsumption
        {
            get
            {
                return Rack.PowerConsumption;
            }
            set
            {
                ;
            }
        }

        [XmlIgnore]
        public string HardwareVersion
        {
            get
            {
                return Rack.HardwareVersion;
            }
            set
            {
                ;
            }
        }

        [XmlIgnore]
        public string SoftwareVersion
        {
            get
            {
                return Rack.SoftwareVersion;
            }
            set
            {
                ;
            }
        }

        [XmlIgnore]
        public bool Obsolete
        {
            get
            {
                return Rack.Obsolete;
            }
            set
            {
                ;
            }
        }

        [XmlIgnore]
        public string UnityV8_10Reference
        {
            get
            {
                return Rack.UnityV8_10Reference;
            }
            set
            {
                ;
            }
        }


        /// <summary>
        /// Unlike the read-only forwards, this setter writes through to the catalog rack returned
        /// by Rack.
        /// </summary>
        [XmlIgnore]
        public IProductList AccessoryList
        {
            get
            {
                return Rack.AccessoryList;
            }
            set
            {
                Rack.AccessoryList = value;
            }
        }

        [XmlIgnore]
        public IProductList OptionList
        {
            get
            {
                return Rack.OptionList;
            }
            set
            {
                Rack.OptionList = value;
            }
        }

        /// <summary>
        /// Not marked XmlIgnore, so it is serialized; both reading and writing go through Rack,
        /// which throws when no reference is set.
        /// </summary>
        public bool NotSold
        {
            get
            {
                return Rack.NotSold;
            }
            set
            {
                Rack.NotSold = value;
            }
        }

        [XmlIgnore]
        public string ReplacedWith
        {
            get
            {
                return Rack.ReplacedWith;
            }
            set
            {
                ;
            }
        }

        /// <summary>
        /// Writes through to the catalog rack, like AccessoryList and OptionList.
        /// </summary>
        [XmlIgnore]
        public IDiscountGroup DiscountGroup
        {
            get
            {
                return Rack.DiscountGroup;
            }
            set
            {
                Rack.DiscountGroup = value;
            }
        }

        [XmlIgnore]
        public IProduct ReplacementProduct
        {
            get
            {
                return Rack.ReplacementProduct;
            }
            set
            {
                ;
            }
        }

        #endregion
    }
}
