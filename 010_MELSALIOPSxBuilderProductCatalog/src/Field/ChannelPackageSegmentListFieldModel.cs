/*
 * Holds an ordered list of channel-package segments and creates each new segment as a
 * ChannelPackageSegmentFieldModel on the same association. The products it reports come from the
 * first segment alone. Upper-limit rule results go to the base list logic first and then to every
 * segment, so each segment updates its own limits.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Xml.Serialization;
using MELSALIO.Common.Interface.Product;
using MELSALIO.PSxBuilder.Interface.AutoConfiguration.Field;
using MELSALIO.PSxBuilder.Interface.AutoConfiguration.PlantConfiguration.Field;
using MELSALIO.PSxBuilder.Interface.Catalog;
using MELSALIO.PSxBuilder.Interface.Product;
using MELSALIO.PSxBuilder.ProductCatalog.PlantConfiguration;
using MELSALIO.PSxBuilder.ProductCatalog.PlantConfiguration.Field;

namespace MELSALIO.PSxBuilder.ProductCatalog.Field
{
    [XmlType( "ChannelPackageSegmentList" )]
    public class ChannelPackageSegmentListFieldModel : SegmentListFieldModelBase<ISegmentField<IChannelPackage>>, IChannelPackageSegmentListField
    {
        public ChannelPackageSegmentListFieldModel(IFieldAssociation association) : base(association) {
        }

        protected ChannelPackageSegmentListFieldModel() {
        }

        /// <summary>
        /// Reads through to the first segment, so an empty list reports null rather than an empty
        /// sequence; the setter ignores whatever is assigned.
        /// </summary>
        [XmlIgnore]
        public override IEnumerable<IProduct> AvailableProducts {
            get { return Value.Count() == 0 ? null : Value.ElementAt(0).AvailableProducts; }
            set { /*This is sent by the the layout engine backwards.  Normally this is blank because it cannot interpret a complex interface.*/ }
        }

        protected override ISegmentField<IChannelPackage> CreateEmptySegment() {
            return new ChannelPackageSegmentFieldModel(Association);
        }

        public override IFieldConfigurationModel Duplicate(IFieldAssociation association = null) {
            var target = new ChannelPackageSegmentListFieldModel(Association);
            CopyTo(target);
            return target;
        }

        /// <summary>
        /// The base handling runs before any segment sees the result, and every current segment
        /// gets the same rule result.
        /// </summary>
        public override void OnUpperLimitQueryExecuted(IRuleResult ruleResult)
        {
            base.OnUpperLimitQueryExecuted(ruleResult);

            foreach (ISegmentField<IChannelPackage> segmentField in this.Value)
            {
                segmentField.OnUpperLimitQueryExecuted(ruleResult);
            }
        }
    }
}
