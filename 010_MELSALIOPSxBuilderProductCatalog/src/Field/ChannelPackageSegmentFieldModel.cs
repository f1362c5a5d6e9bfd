/*
 * Specializes the generic segment for channel packages. Both constructors swap in a
 * channel-specific package list, and empty package fields wrap a product in a channel package. An
 * upper-limit result is pushed down to each package field the segment holds. Duplicate and Reset
 * build on the base segment copy and reset, with Reset also resetting the package list first.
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
    /// Represents a segment field for a set of channel package
    /// </summary>
    [XmlType("ChannelPackageSegment")]
    public class ChannelPackageSegmentFieldModel : SegmentFieldModel<IChannelPackage>
    {
        public ChannelPackageSegmentFieldModel(IFieldAssociation association) : base(association)
        {
            // Replaces the generic list that the base constructor created, so later reads and
            // copies work with the channel list type.
            PackageListField = new ChannelPackageListFieldModel(association);
        }

        protected ChannelPackageSegmentFieldModel()
        {
            PackageListField = new ChannelPackageListFieldModel();
        }

        /// <summary>
        /// Creates an empty instance of a package field
        /// </summary>
        /// <param name="product">Product to create</param>
        /// <returns>package field</returns>
        protected override IPackageField<IChannelPackage> CreateEmptyPackageField(IProduct product)
        {
            return new ChannelPackageFieldModel(Association) { Value = new ChannelPackage { Object = product } };
        }
        public override IFieldConfigurationModel Duplicate(IFieldAssociation association = null)
        {
            ChannelPackageSegmentFieldModel target = new ChannelPackageSegmentFieldModel(Association);
            base.CopyTo(target);
            return target;
        }

        public override void OnUpperLimitQueryExecuted(IRuleResult ruleResult)
        {
            base.OnUpperLimitQueryExecuted(ruleResult);
            // The segment's UpperValue is copied to every package field currently in Value;
            // package fields added afterwards do not receive it from here.
            foreach (IPackageField<IChannelPackage> packageField in Value)
            {
                packageField.UpperValue = UpperValue;
            }
        }

        public override void Reset()
        {
            PackageListField.Reset();
            base.Reset();
        }
    }
}
