/*
 * Specializes the generic segment for product packages, mirroring the channel variant. The
 * constructors install a product-specific package list, and empty package fields wrap a product in
 * a product package. Upper-limit results are copied to each held package field. Reset is not
 * overridden, so the inherited reset runs without resetting the package list.
 */
using System.Xml.Serialization;
using MELSALIO.Common.Interface.Product;
using MELSALIO.PSxBuilder.Interface.AutoConfiguration.Field;
using MELSALIO.PSxBuilder.Interface.Catalog;
using MELSALIO.PSxBuilder.Interface.Product;
using MELSALIO.PSxBuilder.ProductCatalog.Field.Segment;
using MELSALIO.PSxBuilder.ProductCatalog.Product;

namespace MELSALIO.PSxBuilder.ProductCatalog.Field
{
    /// <summary>
    /// Represents a segment field for a set of product
    /// </summary>
    [XmlType("ProductPackageSegment")]
    public class ProductPackageSegmentFieldModel : SegmentFieldModel<IProductPackage>
    {
        public ProductPackageSegmentFieldModel(IFieldAssociation association) : base(association)
        {
            PackageListField = new ProductPackageListFieldModel(association);
        }

        public ProductPackageSegmentFieldModel()
        {
            PackageListField = new ProductPackageListFieldModel();
        }

        /// <summary>
        /// Creates an empty instance of a package field
        /// </summary>
        /// <param name="product">Product to create</param>
        /// <returns>package field</returns>
        protected override IPackageField<IProductPackage> CreateEmptyPackageField(IProduct product)
        {
            return new ProductPackageFieldModel(Association) { Value = new ProductPackage { Object = product } };
        }
        public override IFieldConfigurationModel Duplicate(IFieldAssociation association = null)
        {
            // The copy is bound to this instance's Association, not the association argument; the
            // inherited copy then replaces its package list with a duplicate of this one.
            ProductPackageSegmentFieldModel target = new ProductPackageSegmentFieldModel(Association);
            base.CopyTo(target);
            return target;
        }
        public override void OnUpperLimitQueryExecuted(IRuleResult ruleResult)
        {
            base.OnUpperLimitQueryExecuted(ruleResult);
            // Only the package fields present at this moment get the new upper value.
            foreach (IPackageField<IProductPackage> packageField in Value)
            {
                packageField.UpperValue = UpperValue;
            }
        }
    }
}
