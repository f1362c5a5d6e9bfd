/*
 * Specializes a segment for channel packages. It holds a channel package list, builds each new
 * package field around a product, pushes the segment's upper limit down to its package fields, and
 * resets its package list explicitly.
 */
using System.Xml.Serialization;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Field;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Metamodel;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;
using MELSALIO.PSxBuilder.AppConverter.V2.Product;

namespace MELSALIO.PSxBuilder.AppConverter.V2.AutoConfiguration.Field
{
	[XmlType("ChannelPackageSegment")]
	public class ChannelPackageSegmentFieldModel : SegmentFieldModel<IChannelPackage>
	{

        public ChannelPackageSegmentFieldModel(IFieldAssociation association)
			: base(association)
		{
			// Replaces the generic list made by the segment base with a channel package list on
			// the same association.
			PackageListField = new ChannelPackageListFieldModel(association);
		}

		protected ChannelPackageSegmentFieldModel()
		{
			PackageListField = new ChannelPackageListFieldModel();
		}

	    protected override IPackageField<IChannelPackage> CreateEmptyPackageField(IProduct product)
	    {
	        
            return new ChannelPackageFieldModel(Association)
            {
                Value = new ChannelPackage
                {
                    Object = product
                }
            };
        }

	    public override IFieldConfigurationModel Duplicate(IFieldAssociation association = null)
	    {

            var duplicate = new ChannelPackageSegmentFieldModel(Association);

            CopyTo(duplicate);

            return duplicate;
        }

        public override void OnUpperLimitQueryExecuted(IRuleResult ruleResult)
        {
            base.OnUpperLimitQueryExecuted(ruleResult);
            foreach (var packageField in Value)
            {
                 // After the base handler, every package field takes the segment's UpperValue; an
                 // empty segment changes nothing more.
                 packageField.UpperValue = UpperValue;
            }
            
        }

		public override void Reset()
		{
			// The inherited Reset restores only the base's own value, not the package list, so the
			// list is reset here first.
			PackageListField.Reset();
			base.Reset();
		}
	}
}
