/*
 * Specializes the generic package list field for product packages. The base class asks
 * CreateEmptyPackageField for one new entry per product. This class answers with a
 * ProductPackageFieldModel that is bound to the list's Association and holds a ProductPackage
 * wrapping that product.
 */
using System;
using System.Xml.Serialization;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Field;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Metamodel;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;
using MELSALIO.PSxBuilder.AppConverter.V2.Product;

namespace MELSALIO.PSxBuilder.AppConverter.V2.AutoConfiguration.Field
{
    /// <summary>
    /// Represents a product package list field
    /// </summary>
    [XmlType("ProductPackageList")]
    public class ProductPackageListFieldModel : PackageListFieldModel<IProductPackage>, IProductPackageListField
    {
        #region Construction
        /// <summary>
        /// Constructs an instance given an association
        /// </summary>
        /// <param name="association">The association to model</param>
        public ProductPackageListFieldModel(IFieldAssociation association) : base(association)
        {
        }

        /// <summary>
        /// Constructs an instance without an association
        /// </summary>
        public ProductPackageListFieldModel()
        {
        }
        #endregion

        #region Implementation of abstract methods and properties
        /// <summary>
        /// Each new entry shares this list's Association, so all entries it creates are bound the
        /// same way as the list.
        /// </summary>
        protected override IPackageField<IProductPackage> CreateEmptyPackageField(IProduct product)
        {
            return new ProductPackageFieldModel(Association) { Value = new ProductPackage() { Object = product } };
        }

        public override IFieldConfigurationModel Duplicate(IFieldAssociation association = null)
        {
            // Builds a fresh list on this field's Association, then CopyTo moves the current state
            // into it before it is returned.
            ProductPackageListFieldModel result = new ProductPackageListFieldModel(Association);
            CopyTo(result);
            return result;
        }
        #endregion
    }
}
