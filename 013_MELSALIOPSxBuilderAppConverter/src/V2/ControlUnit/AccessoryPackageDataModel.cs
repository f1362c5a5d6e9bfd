/*
 * Wraps one catalog accessory, its quantity and a list of associated accessory packages for XML
 * persistence. In XML the accessory is stored only as its Reference attribute, and reading that
 * attribute back resolves it through the PAC catalog. Associated packages round-trip through
 * SerializedAccessoryList. The fresh list that property hands out is parked in
 * _PendingAccessoryList, so items the serializer adds to it are merged on the next
 * AssociatedAccessoryList read. FullProductList sums quantities per product over the direct
 * associated packages plus this one.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using MELSALIO.PSxBuilder.AppConverter.V2.Catalog;
using MELSALIO.PSxBuilder.AppConverter.V2.Catalog.Implementation;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Plant;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product.Accessory;
using MELSALIO.PSxBuilder.AppConverter.V2.Product;

namespace MELSALIO.PSxBuilder.AppConverter.V2.ControlUnit
{
    public class AccessoryPackageDataModel : Package<IAccessory>, IAccessoryPackage
    {
        #region Private Member
        /// <summary>
        /// Holds only the dictionary built by the latest FullProductList read; each read replaces
        /// it.
        /// </summary>
        private Dictionary<IProduct, int> _FullProductList;
        private List<IAccessoryPackage> _AssociatedAccessoryList;
        // Packages added by the serializer to the list handed out by SerializedAccessoryList.
        private List<AccessoryPackageDataModel> _PendingAccessoryList;

        #endregion

        #region Constructors
        /// <summary>
        /// No pending list exists yet, so the first AssociatedAccessoryList read returns the stored
        /// list unchanged.
        /// </summary>
        public AccessoryPackageDataModel()
        {
            _AssociatedAccessoryList = new List<IAccessoryPackage>();
            _FullProductList = new Dictionary<IProduct, int>();
        }

        #endregion

        #region Properties
        [XmlIgnore]
        public IAccessory Accessory { get { return Object; } }

        [XmlAttribute("Reference")]
        public string Reference
        {
            get
            {
                // Reads through Object, so an accessory must be set before this is read.
                return Object.Reference;
            }
            set
            {
                // Replaces Object with whatever the PAC catalog from CatalogManager returns for
                // this reference.
                Object = CatalogManager.Instance.GetCatalog<PACCatalog>().GetProductFromReference<IAccessory>(value);
            }
        }
        
        [XmlIgnore]
        public List<IAccessoryPackage> AssociatedAccessoryList
        {
            // Merges a pending list into the stored one once and then clears it, so later reads do
            // not add the same packages again.
            get { if (_PendingAccessoryList != null) { _AssociatedAccessoryList.AddRange(_PendingAccessoryList); _PendingAccessoryList = null; } return _AssociatedAccessoryList; }
            set { _PendingAccessoryList = null; _AssociatedAccessoryList = value; }
        }

        [XmlElement("AccessoryPackage")]
        public List<AccessoryPackageDataModel> SerializedAccessoryList { 
            // Every associated package must be an AccessoryPackageDataModel, otherwise the cast
            // throws on save. While empty, the returned list is kept so that packages added to it
            // are picked up.
            get { var list = AssociatedAccessoryList.Cast<AccessoryPackageDataModel>().ToList(); _PendingAccessoryList = list.Count == 0 ? list : null; return list; }
            
            set { _PendingAccessoryList = null; _AssociatedAccessoryList = value.Cast<IAccessoryPackage>().ToList(); }
        }

        [XmlIgnore]
        public Dictionary<IProduct, int> FullProductList
        {
            // Rebuilds the stored dictionary on every read, so totals reflect the current
            // packages; e.g. a package of 2 read twice reports 2.
            get
            {
                _FullProductList = new Dictionary<IProduct, int>();
                // Only direct associated packages count, and their own associated lists are not
                // descended. Example: associated A×2 and A×1 with this package B×3 gives A→3 and
                // B→3. If this package were A×3 instead, the result would be A→6.
                foreach (var item in AssociatedAccessoryList)
                {
                    int count;
                    _FullProductList.TryGetValue(item.Object, out count);
                    _FullProductList[item.Object] = count + item.Quantity;
                }
                int ownCount;
                _FullProductList.TryGetValue(Object, out ownCount);
                _FullProductList[Object] = ownCount + Quantity;

                return _FullProductList;
            }
        }
        #endregion
    }
}
