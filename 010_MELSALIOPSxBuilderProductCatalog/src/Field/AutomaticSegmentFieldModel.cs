/*
 * Extends the channel-package segment with a global quantity that takes part in equality, copying
 * and resetting. Both constructors and Reset set the quantity to zero, and Duplicate copies it
 * after the inherited segment state.
 */
using System.Xml.Serialization;
using MELSALIO.PSxBuilder.Interface.AutoConfiguration.Field;
using MELSALIO.PSxBuilder.Interface.Catalog;

namespace MELSALIO.PSxBuilder.ProductCatalog.Field
{
    [XmlType("AutomaticChannelPackageSegment")]
    public class AutomaticSegmentFieldModel : ChannelPackageSegmentFieldModel, IAutomaticSegmentField
    {
        public AutomaticSegmentFieldModel(IFieldAssociation association) : base(association)
        {
            GlobalQuantity = 0;
        }
        protected AutomaticSegmentFieldModel()
        {
            GlobalQuantity = 0;
        }

        [XmlAttribute]
        public int GlobalQuantity { get; set; }

        public bool Equals(IAutomaticSegmentField other)
        {
            // Requires matching module kind and quantity in addition to the base comparison; when
            // these do not all match, the result is false.
            if (other != null && 
                base.Equals(other) &&
                ModuleKind == other.ModuleKind &&
                GlobalQuantity == other.GlobalQuantity)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Builds the copy against this instance's Association, not the association argument. The
        /// quantity is then copied separately because the inherited copy does not carry it.
        /// </summary>
        public override IFieldConfigurationModel Duplicate(IFieldAssociation association=null)
        {
            AutomaticSegmentFieldModel target = new AutomaticSegmentFieldModel(Association);
            base.CopyTo(target);
            target.GlobalQuantity = GlobalQuantity;
            return target;
        }

        public override void Reset()
        {
            // The quantity is zeroed here, and the base chain resets the inherited state,
            // including the module-kind field.
            GlobalQuantity = 0;
            base.Reset();
        }
    }
}
