/*
 * Product package field that XML writes as "ProductPackageField". It supplies the base field with
 * ProductPackage instances through CreateNewPackage. Duplicate creates a field on the same
 * association and copies this field's state into it.
 */
using System.Xml.Serialization;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Field;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Metamodel;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;
using MELSALIO.PSxBuilder.AppConverter.V2.Product;

namespace MELSALIO.PSxBuilder.AppConverter.V2.AutoConfiguration.Field
{
    [XmlType("ProductPackageField")]
    public class ProductPackageFieldModel : PackageFieldModel<IProductPackage>, IProductPackageField
    {
        public ProductPackageFieldModel(IFieldAssociation association) : base(association)
        {
        }

        // For XML serialisation
        public ProductPackageFieldModel()
        {
        }

        /// <summary>
        /// Each new package only wraps the given product; no other package property is set here.
        /// </summary>
        protected override IProductPackage CreateNewPackage(IProduct product)
        {
            return new ProductPackage { Object = product };
        }

        public override IFieldConfigurationModel Duplicate(IFieldAssociation association = null)
        {
            // The association argument is not used; the clone keeps this field's Association.
            var clone = new ProductPackageFieldModel(Association);
            CopyTo(clone);

            return clone;
        }
    }
}
