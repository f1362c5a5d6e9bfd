/*
 * Specializes the segment field for product packages. Each constructor attaches a
 * ProductPackageListFieldModel as PackageListField, created with or without the association just
 * as the segment was. New package entries are product packages built on the segment's Association.
 * After an upper-limit rule runs, the base handles it and the segment's UpperValue is then pushed
 * down into every package field in Value.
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
    /// Represents a product package-based segment field
    /// </summary>
    [XmlType("ProductPackageSegment")]
    public class ProductPackageSegmentFieldModel : SegmentFieldModel<IProductPackage>
    {
        #region Construction
        /// <summary>
        /// Constructs an instance given an association
        /// </summary>
        /// <param name="association">The association to model</param>
        public ProductPackageSegmentFieldModel(IFieldAssociation association) : base(association)
        {
            // The inner list gets the same association, so the entries it creates match those the
            // segment creates.
            PackageListField = new ProductPackageListFieldModel(association);
        }

        /// <summary>
        /// Constructs an instance without an association
        /// </summary>
        public ProductPackageSegmentFieldModel()
        {
            // Even without an association, PackageListField is set, so callers can use it
            // whichever constructor ran.
            PackageListField = new ProductPackageListFieldModel();
        }
        #endregion

        #region Implementation of abstract methods
        protected override IPackageField<IProductPackage> CreateEmptyPackageField(IProduct product)
        {
            return new ProductPackageFieldModel(Association) { Value = new ProductPackage() { Object = product } };
        }

        /// <summary>
        /// Creates a new segment on this segment's Association, and CopyTo fills it with the
        /// current state.
        /// </summary>
        public override IFieldConfigurationModel Duplicate(IFieldAssociation association = null)
        {
            ProductPackageSegmentFieldModel result = new ProductPackageSegmentFieldModel(Association);
            CopyTo(result);
            return result;
        }

        public override void OnUpperLimitQueryExecuted(IRuleResult ruleResult)
        {
            // The base call runs first, so any change it makes to UpperValue is in place before
            // that value is copied to the package fields.
            base.OnUpperLimitQueryExecuted(ruleResult);
            foreach (var packageField in Value)
            {
                // Every package field in the segment ends up with the same UpperValue as the
                // segment itself.
                packageField.UpperValue = UpperValue;
            }
        }
        #endregion
    }
}
