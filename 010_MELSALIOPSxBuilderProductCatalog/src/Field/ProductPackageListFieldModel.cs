/*
 * List field of product packages, serialised as ProductPackageList. It plugs the product-package
 * element type into PackageListFieldModel<IProductPackage> and builds each element as a
 * ProductPackageFieldModel.
 */
using MELSALIO.Common.Interface.Product;
using MELSALIO.PSxBuilder.Interface.AutoConfiguration.Field;
using MELSALIO.PSxBuilder.Interface.Catalog;
using MELSALIO.PSxBuilder.Interface.Product;
using MELSALIO.PSxBuilder.ProductCatalog.PlantConfiguration.Field;
using MELSALIO.PSxBuilder.ProductCatalog.Product;
using System;
using System.Xml.Serialization;

namespace MELSALIO.PSxBuilder.ProductCatalog.Field
{
    [XmlType("ProductPackageList")]
    public class ProductPackageListFieldModel :
        PackageListFieldModel<IProductPackage>,
        IProductPackageListField
    {
        // ============================================================================ Constructors
        public ProductPackageListFieldModel(IFieldAssociation association)
            : base(association)
        { }

        public ProductPackageListFieldModel()
        { }

        // ============================================================================ Factory methods
        protected override IPackageField<IProductPackage> CreateEmptyPackageField(IProduct product)
        {
            // Each element field is bound to the list's own Association and already holds a
            // ProductPackage wrapping the given product, so a new element's Value is set from the
            // start rather than left null.
            return new ProductPackageFieldModel(Association)
            {
                Value = new ProductPackage { Object = product }
            };
        }

        // ============================================================================ Copying
        public override IFieldConfigurationModel Duplicate(IFieldAssociation association = null)
        {
            // Copies keep the concrete list type and this list's Association, and CopyTo carries
            // the inherited list state over.
            ProductPackageListFieldModel copy = new ProductPackageListFieldModel(Association);
            CopyTo(copy);
            return copy;
        }
    }
}
