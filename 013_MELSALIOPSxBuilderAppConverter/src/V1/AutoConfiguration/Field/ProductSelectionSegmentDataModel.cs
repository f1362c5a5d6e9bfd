/*
 * Records the chosen product and a cable length string for one numbered segment. In XML the
 * product appears only as its reference, which is resolved through the catalog when set. Index is
 * an attribute, while ProductReference and CableLength have no attributes and are written as
 * elements. GlobalChannelCount always reads 1 and GlobalModuleKind always reads null, and both
 * ignore writes.
 */
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.AutoConfiguration.PlantConfiguration;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product;
using System;
using System.Diagnostics;
using System.Linq;
using System.Xml.Serialization;
using MELSALIO.PSxBuilder.AppConverter.V1.Utilities.Helpers;

namespace MELSALIO.PSxBuilder.AppConverter.V1.AutoConfiguration.Field
{
    public class ProductSelectionSegmentDataModel : Product.ScopedObjectBase, IProductSelectionPerSegment
    {
        private int _index = 0;
        private IProduct _product = null;
        private string _cableLength;


        /// <summary>
        /// Stores the index and product without the Index setter's check against values below 1,
        /// and accepts a null product.
        /// </summary>
        public ProductSelectionSegmentDataModel(int index, IProduct product)
        {
            this._product = product;
            this._index = index;
        }

        private ProductSelectionSegmentDataModel()
        {
        }


        [XmlAttribute]
        public int Index
        {
            get { return _index; }
            set
            {
                if (value < 1)
                    throw new InvalidOperationException(string.Format("Invalid segment index : {0}", value));
                _index = value;
            }
        }

        [XmlIgnore]
        public IProduct Product
        {
            get { return _product; }
            set { _product = value; }
        }

        public string ProductReference
        {
            get
            {
                // With no product set, the assertion exists only in debug builds; a release build
                // throws a NullReferenceException on the next line.
                Debug.Assert(_product != null);
                return _product.Reference;
            }
            set
            {
                // An unresolved reference leaves _product null, and only a debug build reports it.
                _product = CatalogHelper.GetProductFromReference<IProduct>(value, "PACCatalog", false);
                Debug.Assert(_product != null,"Reference not found !", "No Product found from reference \"{0}\"", value);
            }
        }

        public string CableLength
        {
            get => _cableLength;
            set => _cableLength = value;
        }

        [XmlIgnore]
        public int GlobalChannelCount
        {
            get { return 1; }
            set { }
        }

        [XmlIgnore]
        public string GlobalModuleKind
        {
            get { return null; }
            set { }
        }
    }
}
