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
    /// <summary>
    /// An accessory with its quantity, plus the nested accessory packages that come with it.
    /// </summary>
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
                // Fails when Object is null; on deserialization the setter resolves the product
                // from the PAC catalog by its reference.
                return Object.Reference;
            }
            set
            {
                Object = CatalogManager.Instance.GetCatalog<PACCatalog>().GetProductFromReference<IAccessory>(value);
            }
        }

        Dictionary<IProduct, int> _FullProductList;
        List<IAccessoryPackage> _AssociatedAccessoryList;

        [XmlIgnore]
        public List<IAccessoryPackage> AssociatedAccessoryList
        {
            get { return _AssociatedAccessoryList; }
            set { _AssociatedAccessoryList = value; }
        }

        /// <summary>
        /// Nested packages are written as repeated AccessoryPackage elements; every entry must be
        /// an AccessoryPackageDataModel, or the cast throws.
        /// </summary>
        [XmlElement("AccessoryPackage")]
        public List<AccessoryPackageDataModel> SerializedAccessoryList
        {
            get
            {
                return _AssociatedAccessoryList.Cast<AccessoryPackageDataModel>().ToList();
            }
            set
            {
                _AssociatedAccessoryList = value.Cast<IAccessoryPackage>().ToList();
            }
        }
            
        [XmlIgnore]
        public Dictionary<IProduct, int> FullProductList 
        { 
            // Adds into the same dictionary on every read, so the totals keep growing. For
            // example, an own quantity of 2 read twice gives 2 and then 4.
            get
            {
                int count;
                foreach(var innerAccessoryPackage in AssociatedAccessoryList)
                {
                    // TryGetValue sets count to 0 when the product is missing, so new products
                    // start from their own quantity.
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
