/*
 * Wraps one catalog module with a quantity and its attached options, accessories and devices, and
 * totals all the products the package contains. The module can be set directly or resolved from a
 * reference string through the PAC catalog, which is how the XML attribute restores it. Options
 * and accessories are exposed to the XML serializer as concrete copies. Items the serializer adds
 * to a copy are merged into the real list by reference on the next read of the interface property.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using MELSALIO.PSxBuilder.AppConverter.V2.Catalog;
using MELSALIO.PSxBuilder.AppConverter.V2.Catalog.Implementation;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Plant;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product.Module;
using MELSALIO.PSxBuilder.AppConverter.V2.Product;

namespace MELSALIO.PSxBuilder.AppConverter.V2.ControlUnit
{
    public class ModulePackageDataModel : Package<IModule>, IModulePackage
    {
        /// <summary>
        /// Every list starts empty so the getters and FullProductList can iterate without creating
        /// them.
        /// </summary>
        public ModulePackageDataModel()
        {
            _AssociatedOptionList = new List<IOptionPackage>();
            _AssociatedAccessoryList = new List<IAccessoryPackage>();
	        _AssociatedDeviceList = new List<IProductPackage>();
            _FullProductList = new Dictionary<IProduct, int>();
        }

        public ModulePackageDataModel(IModule module) : this()
        {
            Object = module;
        }

        #region Fields - Getters/Setters
        [XmlIgnore]
        public IModule Module => Object;
        [XmlIgnore] 
        public int PowerConsumption => Module.PowerConsumption;

        [XmlAttribute("Reference")]
        public string Reference
        { 
            get => _setReference; 
            set 
            {
                _setReference = value;
                // A null or empty reference is stored but leaves the current module unchanged.
                if (string.IsNullOrEmpty(value)) return;
                var catalog = CatalogManager.Instance.GetCatalog<PACCatalog>();
                // Lookup tries the standard reference first and then the ruggedized reference
                // field; when both miss, the module becomes null while the stored string stays.
                Object = catalog.GetProductFromReference<IModule>(value) ?? catalog.GetProductFromFieldName<IModule>("RuggedizedReference", value);                
            }
        }

        [XmlIgnore]
        public List<IOptionPackage> AssociatedOptionList
        {
            // Example: the list holds A, the serializer copy is [A] and the serializer appends B;
            // this merge adds only B because A is already present by reference.
            get { MergeSerialized(_serializedOptionList, _AssociatedOptionList); _serializedOptionList = null; return _AssociatedOptionList; }
            set { _serializedOptionList = null; _AssociatedOptionList = value; }
        }

        [XmlElement("OptionPackage")] 
        public List<OptionPackageDataModel> SerializedAssociatedOptionList
        {
            // Keeps the copy it returns so that additions made to it can be merged later.
            get => _serializedOptionList = AssociatedOptionList.Cast<OptionPackageDataModel>().ToList();
            set => AssociatedOptionList = value.Cast<IOptionPackage>().ToList();
        }

        [XmlIgnore]
        public List<IAccessoryPackage> AssociatedAccessoryList
        {
            get { MergeSerialized(_serializedAccessoryList, _AssociatedAccessoryList); _serializedAccessoryList = null; return _AssociatedAccessoryList; }
            set { _serializedAccessoryList = null; _AssociatedAccessoryList = value; }
        }

        [XmlElement("AccessoryPackage")] 
        public List<AccessoryPackageDataModel> SerializedAssociatedAccessoryList
        {
            get => _serializedAccessoryList = AssociatedAccessoryList.Cast<AccessoryPackageDataModel>().ToList();
            set => AssociatedAccessoryList = value.Cast<IAccessoryPackage>().ToList();
        }
        [XmlIgnore]
        public List<IProductPackage> AssociatedDeviceList
        {
            get => _AssociatedDeviceList;
            set => _AssociatedDeviceList = value;
        }

        [XmlIgnore]
        public Dictionary<IProduct, int> FullProductList
        { 
            // The totals are rebuilt on every read, so repeated reads report the same counts.
            get
            {
                // Example: two accessory packages that each list a cable once, plus one option
                // listing the same cable once, give that cable 3; the module itself adds Quantity
                // under its own key.
                _FullProductList = new Dictionary<IProduct, int>();
                int count;
                foreach (var package in AssociatedAccessoryList)
                {
                    foreach (var pair in package.FullProductList)
                    {
                        // TryGetValue leaves count at 0 for a key not yet seen, so the sum starts
                        // from zero.
                        _FullProductList.TryGetValue(pair.Key, out count);
                        _FullProductList[pair.Key] = count + pair.Value;
                    }
                }

                foreach (var package in AssociatedOptionList)
                {
                    foreach (var pair in package.FullProductList)
                    {
                        _FullProductList.TryGetValue(pair.Key, out count);
                        _FullProductList[pair.Key] = count + pair.Value;
                    }
                }

                _FullProductList.TryGetValue(Module, out count);
                _FullProductList[Module] = count + Quantity;

                return _FullProductList;
            }
        }

        #endregion

        #region Fields

        private Dictionary<IProduct, int> _FullProductList;
        private List<IOptionPackage> _AssociatedOptionList;
        private List<IAccessoryPackage> _AssociatedAccessoryList;
        private List<IProductPackage> _AssociatedDeviceList;
        private string _setReference = null;
        private List<OptionPackageDataModel> _serializedOptionList;
        private List<AccessoryPackageDataModel> _serializedAccessoryList;

        #endregion

        /// <summary>
        /// Compares by reference, not Equals, and keeps the target's existing order, appending new
        /// items at the end.
        /// </summary>
        private static void MergeSerialized<TItem, TBase>(List<TItem> pending, List<TBase> target) where TItem : TBase
        {
            if (pending == null) return;
            foreach (var item in pending)
                if (!target.Any(t => ReferenceEquals(t, item))) target.Add(item);
        }
    }
}
