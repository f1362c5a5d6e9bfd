/*
 * Field holding one product package, serialised as ProductPackageField. On top of
 * PackageFieldModel<IProductPackage> it supplies the concrete package type and its own copy
 * routine.
 */
using MELSALIO.Common.Interface.Product;
using MELSALIO.PSxBuilder.Interface.AutoConfiguration.Field;
using MELSALIO.PSxBuilder.Interface.Catalog;
using MELSALIO.PSxBuilder.Interface.Product;
using MELSALIO.PSxBuilder.ProductCatalog.Product;
using System;
using System.Xml.Serialization;

namespace MELSALIO.PSxBuilder.ProductCatalog.Field
{
    [XmlType("ProductPackageField")]
    public class ProductPackageFieldModel :
        PackageFieldModel<IProductPackage>,
        IProductPackageField
    {
        // ============================================================================ Constructors
        public ProductPackageFieldModel(IFieldAssociation association)
            : base(association)
        { }

        public ProductPackageFieldModel() { }

        // ============================================================================ Factory methods
        protected override IProductPackage CreateNewPackage(IProduct product)
        {
            // Every package made here is the concrete ProductPackage, with the given product
            // stored in Object and no other package state set.
            return new ProductPackage { Object = product };
        }

        // ============================================================================ Copying
        public override IFieldConfigurationModel Duplicate(IFieldAssociation association = null)
        {
            // The copy is created with this field's Association and filled by CopyTo, so its
            // runtime type stays ProductPackageFieldModel.
            ProductPackageFieldModel copy = new ProductPackageFieldModel(Association);
            CopyTo(copy);
            return copy;
        }
    }
}
