/*
 * Models a list of automatic channel-package segments using the segment-list base. New empty
 * segments are AutomaticSegmentFieldModel instances on this list's association, products are read
 * from the first segment, and duplicates receive copies of every segment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Area;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Field;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Metamodel;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;

namespace MELSALIO.PSxBuilder.AppConverter.V2.AutoConfiguration.Field
{
    public class AutomaticChannelPackageSegmentListFieldModel
        : SegmentListFieldModelBase<IAutomaticSegmentField>,
            IAutomaticChannelPackageSegmentListField
    {

        public AutomaticChannelPackageSegmentListFieldModel(IFieldAssociation association)
            : base(association)
        {
        }

        protected AutomaticChannelPackageSegmentListFieldModel()
        {
        }


        [XmlIgnore]
        public override IEnumerable<IProduct> AvailableProducts
        {
            get
            {
                // Reports null, not an empty sequence, when there are no segments; otherwise it
                // reports only the first segment's products.
                return Value.Count() != 0 ? Value.ElementAt(0).AvailableProducts : null;
            }

            // Assignments are discarded, so the value always comes from the first segment.
            set { }
        }


        protected override IAutomaticSegmentField CreateEmptySegment()
        {
            return new AutomaticSegmentFieldModel(Association);
        }


        public override IFieldConfigurationModel Duplicate(IFieldAssociation association = null)
        {
            // The new list's constructor already adds one empty segment; CopyTo clears it and
            // fills in duplicates of this list's segments.
            var duplicate = new AutomaticChannelPackageSegmentListFieldModel(Association);

            CopyTo(duplicate);

            return duplicate;
        }
    }
}
