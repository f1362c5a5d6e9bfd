using MELSALIO.Common.Interface.Product;
using MELSALIO.PSxBuilder.Interface.AutoConfiguration.Field;
using MELSALIO.PSxBuilder.Interface.AutoConfiguration.PlantConfiguration.Field;
using MELSALIO.PSxBuilder.Interface.Catalog;
using MELSALIO.PSxBuilder.Interface.Product;
using MELSALIO.PSxBuilder.ProductCatalog.PlantConfiguration;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace MELSALIO.PSxBuilder.ProductCatalog.Field
{
    /// <summary>
    /// XML name for this field type. Stored files depend on it.
    /// </summary>
    [XmlType("ProductPackageSegmentList")]
    public class ProductPackageSegmentListFieldModel :
        SegmentListFieldModelBase<ISegmentField<IProductPackage>>,
        IProductPackageSegmentListField
    {
        // ============================================================================ Constructors
        public ProductPackageSegmentListFieldModel(IFieldAssociation association)
            : base(association)
        { }

        /// <summary>
        /// Protected parameterless constructor for XML deserialisation.
        /// </summary>
        protected ProductPackageSegmentListFieldModel()
        { }

        // ============================================================================ Properties
        /// <summary>
        /// Since all why segments share the same set of products, we return the set of products of the
        /// first segment.
        /// </summary>
        [XmlIgnore]
        public override IEnumerable<IProduct> AvailableProducts
        {
            get
            {
                // With no segments there is nothing to read from, so null is returned, not an
                // empty sequence.
                if (Value.Count() == 0)
                {
                    return null;
                }

                // The cast throws if the first segment does not implement IAvailableProductList.
                return Value.ElementAt(0).AvailableProducts;
            }

            // Setter kept so the property can be overridden and set by callers. Assigned values
            // are dropped.
            set
            {
                // Write of products is ignored since they are derived from the set of segment in the "Get" accessor
            }
        }

        // ============================================================================ Factory methods
        protected override ISegmentField<IProductPackage> CreateEmptySegment()
        {
            // New segments share the list's association.
            return new ProductPackageSegmentFieldModel(Association);
        }

        // ============================================================================ Copying

        public override IFieldConfigurationModel Duplicate(IFieldAssociation association = null)
        {
            // The copy keeps this list's association. The argument is ignored.
            ProductPackageSegmentListFieldModel copy = new ProductPackageSegmentListFieldModel(Association);
            CopyTo(copy);
            return copy;
        }

        /// <summary>
        /// Propagate the upper limit query result to segment fields. Segments need to know the upper limit
        /// in order to constraint their visibility.
        /// </summary>
        /// <param name="ruleResult"></param>
        public override void OnUpperLimitQueryExecuted(IRuleResult ruleResult)
        {
            // Handled by the list first, then passed on to every current segment. Segments added
            // later do not receive this result.
            base.OnUpperLimitQueryExecuted(ruleResult);
            foreach (var field in Value)
            {
                field.OnUpperLimitQueryExecuted(ruleResult);
            }
        }
    }
}
