/*
 * Models an accessory package: one catalog accessory with a quantity, plus nested accessory
 * packages. In XML it is written as a Reference attribute and child AccessoryPackage elements. The
 * accessory itself is rebuilt by looking the reference up in the PAC catalog.
 * SerializedAccessoryList and the _SerializedAccessoryList field bridge the nested list to XML,
 * and FullProductList totals quantities per product.
 */
using MELSALIO.PSxBuilder.Interface.Plant;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Remoting.Contexts;
using System.Xml.Serialization;
using MELSALIO.Common.Interface.Product;
using MELSALIO.Common.ProductCatalog.Catalog;
using MELSALIO.PSxBuilder.ProductCatalog.Catalog;
using MELSALIO.PSxBuilder.ProductCatalog.Product;

namespace MELSALIO.PSxBuilder.ProductCatalog.Plant
{
    public class AccessoryPackageDataModel : Package<IAccessory>, IAccessoryPackage
    {
        public AccessoryPackageDataModel()
        {
            _AssociatedAccessoryList =new List<IAccessoryPackage>();
            _FullProductList = new Dictionary<IProduct, int>();
        }

        [XmlIgnore]
        public IAccessory Accessory => Object;

        [XmlAttribute("Reference")]
        public string Reference
        {
            get
            {
                return Object.Reference;
            }
            set
            {
                // Setting the reference replaces Object with the accessory the PAC catalog returns
                // for that reference string.
                Object = CatalogManager.Instance.GetCatalog<PACCatalog>().GetProductFromReference<IAccessory>(value);
            }
        }

        Dictionary<IProduct, int> _FullProductList;
        List<IAccessoryPackage> _AssociatedAccessoryList;
        List<AccessoryPackageDataModel> _SerializedAccessoryList;

        [XmlIgnore]
        public List<IAccessoryPackage> AssociatedAccessoryList
        {
            get
            {
                // Items gathered in an empty list handed out by SerializedAccessoryList are copied
                // in only while the associated list is still empty. The handed-out list is then
                // dropped, so it is merged at most once.
                if (_SerializedAccessoryList != null && _AssociatedAccessoryList != null && _AssociatedAccessoryList.Count == 0)
                    _AssociatedAccessoryList.AddRange(_SerializedAccessoryList);
                _SerializedAccessoryList = null;
                return _AssociatedAccessoryList;
            }
            set { _AssociatedAccessoryList = value; _SerializedAccessoryList = null; }
        }

        [XmlElement("AccessoryPackage")]
        public List<AccessoryPackageDataModel> SerializedAccessoryList
        {
            get
            {
                var list = AssociatedAccessoryList.Cast<AccessoryPackageDataModel>().ToList();
                if (list.Count == 0)
                    _SerializedAccessoryList = list;
                return list;
            }
            set
            {
                _AssociatedAccessoryList = value.Cast<IAccessoryPackage>().ToList();
            }
        }
            
        [XmlIgnore]
        public Dictionary<IProduct, int> FullProductList 
        { 
            // Rebuilt from the own quantity and the nested packages on every read.
            get
            {
                int count;
                _FullProductList.Clear();
                // Only one nesting level counts, because each inner package adds its own Quantity,
                // not its own FullProductList. Example: own product P with quantity 2 and inner
                // packages P with 1 and Q with 3 give {P: 3, Q: 3}. The same dictionary instance
                // is cleared and refilled each time.
                foreach(var innerAccessoryPackage in AssociatedAccessoryList)
                {
                    _FullProductList.TryGetValue(innerAccessoryPackage.Object, out count);
                    _FullProductList[innerAccessoryPackage.Object] = count + innerAccessoryPackage.Quantity; 
                }
                _FullProductList.TryGetValue(Object, out count);
                _FullProductList[Object] = count +this.Quantity;
                return _FullProductList;
            }
        }    
    }
}
