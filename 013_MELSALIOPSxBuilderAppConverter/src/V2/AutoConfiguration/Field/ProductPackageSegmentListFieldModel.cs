/*
 * Holds a list of product package segments. New segments are ProductPackageSegmentFieldModel
 * instances on the list's Association. The list keeps no product set of its own and reads it from
 * its first segment. An upper-limit rule result is handled by the base and then forwarded to each
 * segment, which passes its UpperValue on to its package fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Field;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Metamodel;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;

namespace MELSALIO.PSxBuilder.AppConverter.V2.AutoConfiguration.Field
{
    /// <summary>
    /// Represents a product package segment list field
    /// </summary>
    [XmlType("ProductPackageSegmentList")]
    public class ProductPackageSegmentListFieldModel : SegmentListFieldModelBase<ISegmentField<IProductPackage>>, IProductPackageSegmentListField
    {
        /// <summary>
        /// Constructs an instance given an association
        /// </summary>
        /// <param name="association">The association to model</param>
        public ProductPackageSegmentListFieldModel(IFieldAssociation association) : base(association)
        {
        }

        /// <summary>
        /// Constructs an instance without an association
        /// </summary>
        protected ProductPackageSegmentListFieldModel()
        {
        }

        /// <summary>
        /// This value is derived from the segments, so XmlIgnore keeps it out of the serialized
        /// form.
        /// </summary>
        [XmlIgnore]
        public override IEnumerable<IProduct> AvailableProducts
        {
            get
            {
                // With no segments the getter returns null, not an empty sequence. With segments A
                // and B it returns A's products, and B is never consulted.
                return Value.Count() == 0 ? null : Value.ElementAt(0).AvailableProducts;
            }
            set
            {
            }
        }

        /// <summary>
        /// The list's Association is passed to each new segment, so segments created here are bound
        /// like the list.
        /// </summary>
        protected override ISegmentField<IProductPackage> CreateEmptySegment()
        {
            return new ProductPackageSegmentFieldModel(Association);
        }

        public override IFieldConfigurationModel Duplicate(IFieldAssociation association = null)
        {
            // Creates a new list on this list's Association, then CopyTo transfers the segments
            // and other state.
            ProductPackageSegmentListFieldModel result = new ProductPackageSegmentListFieldModel(Association);
            CopyTo(result);
            return result;
        }

        public override void OnUpperLimitQueryExecuted(IRuleResult ruleResult)
        {
            // The list-level handling runs first, and then each segment gets the same rule result
            // to update itself and its package fields.
            base.OnUpperLimitQueryExecuted(ruleResult);
            foreach (var packageField in Value)
            {
                packageField.OnUpperLimitQueryExecuted(ruleResult);
            }
        }
    }
}
