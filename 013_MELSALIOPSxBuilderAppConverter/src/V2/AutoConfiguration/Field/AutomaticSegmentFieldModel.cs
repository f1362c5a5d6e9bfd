/*
 * Extends a channel-package segment with an integer global quantity, stored as an XML attribute of
 * the AutomaticChannelPackageSegment element. The quantity starts at zero, takes part in equality
 * together with the module kind, and is cleared on reset.
 */
using System;
using System.Xml.Serialization;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Field;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Metamodel;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;
using MELSALIO.PSxBuilder.AppConverter.V2.Product;

namespace MELSALIO.PSxBuilder.AppConverter.V2.AutoConfiguration.Field
{
	[XmlType("AutomaticChannelPackageSegment")]
	public class AutomaticSegmentFieldModel : ChannelPackageSegmentFieldModel, IAutomaticSegmentField
	{
		private int _globalQuantity;

		public AutomaticSegmentFieldModel(IFieldAssociation association)
			: base(association)
		{
			GlobalQuantity = 0;
		}


		protected AutomaticSegmentFieldModel()
		{
			GlobalQuantity = 0;
		}


		[XmlAttribute]
		public int GlobalQuantity
		{
			get => _globalQuantity;
			set => _globalQuantity = value;
		}

		public bool Equals(IAutomaticSegmentField other)
		{
			// Equal only when the base fields, module kind and global quantity all
			// match.
			if (other != null
			    && base.Equals(other)
			    && ModuleKind == other.ModuleKind
			    && GlobalQuantity == other.GlobalQuantity)
				return true;

			return false;
		}

		public override IFieldConfigurationModel Duplicate(IFieldAssociation association = null)
		{
            
            // The copy is built on this segment's Association, then CopyTo fills in the inherited
            // segment state.
            var duplicate = new AutomaticSegmentFieldModel(Association);
			CopyTo(duplicate);

			return duplicate;
		}

		public override void Reset()
		{
			// Reset zeroes the quantity, matching both constructors, then resets the inherited
			// segment state.
			GlobalQuantity = 0;
			base.Reset();
		}
	}
}
