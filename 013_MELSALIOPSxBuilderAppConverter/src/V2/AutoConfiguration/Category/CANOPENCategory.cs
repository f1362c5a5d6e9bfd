/*
 * Category that remembers the field associated with "CanOpenChannelPackageSegmentList" and exposes
 * it as SegmentListField. Duplicate rebuilds the category from its Definition and lets CopyTo
 * carry over the remaining state.
 */
using System.Xml.Serialization;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Category;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Field;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Metamodel;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;

namespace MELSALIO.PSxBuilder.AppConverter.V2.AutoConfiguration.Category
{
    public class CANOPENCategory : CategoryConfigurationModel, ICANOPENCategory
    {
        private CANOPENCategory()
        {
        }

        public CANOPENCategory(ICategoryDefinition definition) : base(definition)
        {
        }

        private ICanOpenChannelPackageSegmentListField segmentListField;

        /// <summary>
        /// Excluded from XML serialization; its value is assigned only by OnFieldAdded through the
        /// private setter.
        /// </summary>
        [XmlIgnore]
        public ICanOpenChannelPackageSegmentListField SegmentListField
        {
            get => segmentListField;
            private set => segmentListField = value;
        }

        public override ICategoryConfiguration Duplicate()
        {
            var result = new CANOPENCategory(Definition);
            CopyTo(result);
            return result;
        }

        protected override void OnFieldAdded(IFieldConfigurationModel field)
        {
            // Only the "CanOpenChannelPackageSegmentList" association is recognised, and every
            // other field is ignored here. The cast throws InvalidCastException if that field does
            // not implement ICanOpenChannelPackageSegmentListField.
            switch (field.Association.Field)
            {
                case "CanOpenChannelPackageSegmentList":
                    SegmentListField = (ICanOpenChannelPackageSegmentListField)field;
                    break;
            }
        }
    }
}
