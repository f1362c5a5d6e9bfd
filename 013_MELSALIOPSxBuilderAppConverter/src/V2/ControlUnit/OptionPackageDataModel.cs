using System;
using System.Collections.Generic;
using System.Linq;
using MELSALIO.PSxBuilder.AppConverter.V2.Catalog;
using MELSALIO.PSxBuilder.AppConverter.V2.Catalog.Implementation;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Catalog;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Plant;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product.Option;
using MELSALIO.PSxBuilder.AppConverter.V2.Product;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.BaseClasses.Model;
using System.Xml.Serialization;

namespace MELSALIO.PSxBuilder.AppConverter.V2.ControlUnit
{
    /// <summary>
    /// Option package for one catalog option, holding the accessories bought with it and able to
    /// total every product and its count.
    /// </summary>
    public class OptionPackageDataModel : Package<IOption>, IOptionPackage, IFullProductList
    {
        public OptionPackageDataModel()
        {
            _AssociatedAccessoryList = new List<IAccessoryPackage>();
            _FullProductList = new Dictionary<IProduct, int>();
        }

        [XmlIgnore]
        public IOption Option
        {
            get { return Object; }
        }

        [XmlAttribute("Reference")]
        public string Reference
        {
            get { return Object == null ? null : Object.Reference; }
            // The XML attribute holds only the catalog reference, so deserializing looks the
            // option up again in the catalog and the getter reads it back from that object, or
            // gives null when the catalog did not find it.
            set { Object = CatalogManager.Instance.GetCatalog<PACCatalog>().GetProductFromReference<IOption>(value); }
        }

        private List<IAccessoryPackage> _AssociatedAccessoryList;
        // Packages added by the serializer to the list handed out by SerializedAccessoryList.
        private List<AccessoryPackageDataModel> _PendingAccessoryList;

        [XmlIgnore]
        public List<IAccessoryPackage> AssociatedAccessoryList
        {
            get { if (_PendingAccessoryList != null) { _AssociatedAccessoryList.AddRange(_PendingAccessoryList); _PendingAccessoryList = null; } return _AssociatedAccessoryList; }
            set { _PendingAccessoryList = null; _AssociatedAccessoryList = value; }
        }

        /// <summary>
        /// Serialized view over the same list: the getter builds a fresh copy, kept while empty so
        /// that packages added to it are picked up, and every entry must be an
        /// AccessoryPackageDataModel or the cast throws.
        /// </summary>
        [XmlElement("AccessoryPackage")]
        public List<AccessoryPackageDataModel> SerializedAccessoryList
        {
            get { var list = AssociatedAccessoryList.Cast<AccessoryPackageDataModel>().ToList(); _PendingAccessoryList = list.Count == 0 ? list : null; return list; }
            set { _PendingAccessoryList = null; _AssociatedAccessoryList = value.Cast<IAccessoryPackage>().ToList(); }
        }

        private Dictionary<IProduct, int> _FullProductList;

        /// <summary>
        /// This list contains all product options and accessories and their count corresponding to the current option package
        /// </summary>
        [XmlIgnore]
        public Dictionary<IProduct, int> FullProductList
        {
            // The shared dictionary is cleared and rebuilt on every read, so a reference kept from
            // an earlier read changes under the caller.
            get
            {
            	_FullProductList.Clear();
            	int count;

            	foreach(IAccessoryPackage accessoryPackage in AssociatedAccessoryList)
            	{
            		// TryGetValue leaves count at zero for a new key, so repeated accessories add
            		// up, e.g. two packages of the same product with quantities 2 and 3 give 5.
            		_FullProductList.TryGetValue(accessoryPackage.Object, out count);
            		_FullProductList[accessoryPackage.Object] = count + accessoryPackage.Quantity;
            	}
            	
            	// The option itself is added last with its own Quantity, on top of any accessory
            	// entry for the same product.
            	_FullProductList.TryGetValue(Object, out count);
            	_FullProductList[Object] = count + Quantity;
                
            	return _FullProductList;
            }
        }
    }
}
