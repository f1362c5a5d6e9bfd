/*
 * Holds a single-product field whose XML form is just the product's reference, stored in a Product
 * attribute. Product and ProductReference keep each other in step lazily. A reference set during
 * deserialization is resolved through the catalog the first time Product is read. A product set in
 * code supplies the reference when ProductReference is read. GetTypedValue and SetTypedValue go
 * through Product, so the base class sees the same lazy resolution.
 */
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.AutoConfiguration.Field;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product;
using System.Xml.Serialization;
using MELSALIO.PSxBuilder.AppConverter.V1.Utilities.Helpers;

namespace MELSALIO.PSxBuilder.AppConverter.V1.AutoConfiguration.Field
{
    public class ProductFieldDataModel : GenericFieldDataModelBase<IProduct>,
        IProductField
    {
        private IProduct _product = null;
        private string _productReference = null;

        private ProductFieldDataModel() { }

        [XmlIgnore]
        public IProduct Product
        {
            get
            {
                // Resolution is tried only while no product is cached; if the catalog cannot
                // resolve the reference, the product stays null and the lookup runs again on the
                // next read.
                if (_product == null)
                    if (!string.IsNullOrEmpty(_productReference))        // 1. via _productReference
                        _product = CatalogHelper.GetProductFromReference<IProduct>(_productReference, "PACCatalog", false);

                // Overwrites the stored reference with the resolved product's own, so a later
                // ProductReference read returns the catalog's form.
                if (_product != null)                                   // 2. rajout de la serialization après un set
                    _productReference = _product.Reference;

                return _product;
            }
            set
            {
                _product = value;
                _productReference = value != null ? value.Reference : null;
            }
        }

        [XmlAttribute("Product")]
        public string ProductReference
        {
            get
            {
                // When no reference is stored, it comes from Product; if both are empty, the
                // reference stays null.
                if (string.IsNullOrEmpty(_productReference))   // 2. serialisation
                {
                    IProduct product = Product;
                    _productReference = product != null ? product.Reference : null;
                }

                return _productReference;
            }
            set
            {
                // Does not clear _product, so once a product is cached, the next Product read
                // replaces this new reference with the cached product's reference.
                _productReference = value; // 1. via _productReference
            }
        }

        protected override IProduct GetTypedValue()
        {
            return Product;
        }

        protected override void SetTypedValue(IProduct value)
        {
            Product = value;
        }
    }
}
