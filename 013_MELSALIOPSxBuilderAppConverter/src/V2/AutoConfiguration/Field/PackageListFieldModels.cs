/*
 * Binds the generic package list and segment list models to channel packages. The list model
 * creates a channel package field for each product it is given. The segment list model creates
 * channel package segments, reads its available products from its first segment, and passes
 * upper-limit results on to each segment. Both Duplicate methods build the clone on this
 * Association and fill it through CopyTo.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Field;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Metamodel;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;
using MELSALIO.PSxBuilder.AppConverter.V2.Product;

namespace MELSALIO.PSxBuilder.AppConverter.V2.AutoConfiguration.Field
{
    // Design choice:
    // Inherited class for XML serialization "ChannelPackageListFieldModel : PackageListFieldModel<IChannelPackage>"
    // because Xml serializer does not handle generic well AND Xml serializer does not support interface...

    [XmlType("ChannelPackageList")]
    public class ChannelPackageListFieldModel : PackageListFieldModel<IChannelPackage>,
        IChannelPackageListField,
        IAvailableProductList
    {
        public ChannelPackageListFieldModel(IFieldAssociation association) : base(association)
        {
        }

        public ChannelPackageListFieldModel()
        {
        }

        protected override IPackageField<IChannelPackage> CreateEmptyPackageField(IProduct product)
        {
            // The base list logic calls this for each product. Each new field is bound to this
            // list's association and wraps a ChannelPackage that holds the product.
            return new ChannelPackageFieldModel(Association) { Value = new ChannelPackage { Object = product } };
        }

        public override IFieldConfigurationModel Duplicate(IFieldAssociation association = null)
        {
            var clone = new ChannelPackageListFieldModel(Association);
            CopyTo(clone);

            return clone;
        }
    }

    // Design choice:
    // Inherited class for XML serialization "ChannelPackageSegmentListFieldModel : SegmentListFieldModelBase<ISegmentField<IChannelPackage>>"
    // because Xml serializer does not handle generic well AND Xml serializer does not support interface...

    [XmlType("ChannelPackageSegmentList")]
    public class ChannelPackageSegmentListFieldModel : SegmentListFieldModelBase<ISegmentField<IChannelPackage>>,
        IChannelPackageSegmentListField
    {
        public ChannelPackageSegmentListFieldModel(IFieldAssociation association) : base(association)
        {
        }

        protected ChannelPackageSegmentListFieldModel()
        {
        }

        [XmlIgnore]
        public override IEnumerable<IProduct> AvailableProducts
        {
            // Returns null when there are no segments; otherwise it returns the first segment's
            // products. Assignments are discarded.
            get => Value.Count() != 0 ? Value.ElementAt(0).AvailableProducts : null;
            set { }
        }

        /// <summary>
        /// Each new segment shares this list's association.
        /// </summary>
        protected override ISegmentField<IChannelPackage> CreateEmptySegment()
        {
            return new ChannelPackageSegmentFieldModel(Association);
        }

        public override IFieldConfigurationModel Duplicate(IFieldAssociation association = null)
        {
            // The association argument is ignored, as in the other Duplicate methods.
            var clone = new ChannelPackageSegmentListFieldModel(Association);
            CopyTo(clone);

            return clone;
        }

        public override void OnUpperLimitQueryExecuted(IRuleResult ruleResult)
        {
            base.OnUpperLimitQueryExecuted(ruleResult);
            // Each segment in Value receives the result after the base has processed it.
            foreach (var field in Value)
            {
                field.OnUpperLimitQueryExecuted(ruleResult);
            }
        }

    }
}
