/*
 * Pairs a product with a count and a list of accessories, forming one entry of a count list.
 * Count, ProductReference and the first accessory's reference are XML attributes. The Product
 * object and the full accessory list are ignored by XML, so only the count and the reference
 * strings survive a round-trip. ProductReference is stored exactly as given and is never linked to
 * Product in this class, while AccessoryReference is resolved through the catalog when it is set.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Xml.Serialization;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.AutoConfiguration.PlantConfiguration;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product.Accessory;
using MELSALIO.PSxBuilder.AppConverter.V1.Utilities.Helpers;

namespace MELSALIO.PSxBuilder.AppConverter.V1.AutoConfiguration.Field
{
    public class ProductCountDataModel : Product.ScopedObjectBase, IProductCount
    {
        /// <summary>
        /// Kept apart from _product; neither setter updates the other, so the reference written to
        /// XML is only what was assigned to ProductReference.
        /// </summary>
        private string _ProductReference;
        // Channel Count
        private IProduct _product = null;
        private int _channelCount = 0;
        private List<IAccessory> _accessories = new List<IAccessory>();


        public ProductCountDataModel() { }
        public ProductCountDataModel(IProduct product, int count)
        {
            // These checks run only in debug builds; a release build accepts a null product and a
            // negative count.
            Debug.Assert(product != null);
            Debug.Assert(count >= 0);
            _product = product;
            _channelCount = count;
        }

        [XmlAttribute]
        public int Count
        {
            get { return _channelCount; }
            set { _channelCount = value; }
        }

        [XmlIgnore]
        public IProduct Product
        {
            get { return _product; }
            set
            {
                Debug.Assert(value != null);
                _product = value;
            }
        }

        [XmlAttribute("Product")]
        public string ProductReference
        {
            get { return _ProductReference; }
            set { _ProductReference = value; }
        }

        [XmlAttribute("Accessory")]
        public string AccessoryReference
        {
            get
            {
                // Only the first accessory is exposed as an attribute, so any further accessories
                // are not written to XML.
                if (_accessories.Count > 0)
                    return _accessories[0].Reference;
                else
                    return null;
            }
            set
            {
                // A reference the catalog cannot resolve is not stored, so slot 0 never holds null.
                var acc = CatalogHelper.GetProductFromReference<IAccessory>(value, "PACCatalog", false);
                if (acc == null)
                    return;
                if (_accessories.Count == 0)
                    _accessories.Add(acc);
                else
                    _accessories[0] = acc;
            }
        }

        [XmlIgnore]
        public List<IAccessory> Accessories
        {
            get { return _accessories; }
            set
            {
                // A null list leaves the current accessories in place; any other list is copied,
                // so later edits to the caller's list do not reach this object.
                if (value != null)
                    _accessories = new List<IAccessory>(value.Cast<IAccessory>());
            }
        }
    }
}
