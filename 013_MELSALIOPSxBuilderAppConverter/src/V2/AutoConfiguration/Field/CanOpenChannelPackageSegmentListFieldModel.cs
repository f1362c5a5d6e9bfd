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
	/// Model for the CanOpen channel package list
	/// </summary>
	[XmlType("CanOpenChannelPackageSegmentList")]
	public class CanOpenChannelPackageSegmentListFieldModel : SegmentListFieldModelBase<ISegmentField<IChannelPackage>>, ICanOpenChannelPackageSegmentListField
	{
		#region Constructor

		/// <summary>
		/// Default constructor
		/// </summary>
		public CanOpenChannelPackageSegmentListFieldModel(IFieldAssociation association)
			: base(association)
		{
		}

		/// <summary>
		/// Creates a CanOpenChannelPackageSegmentListFieldModel with empty association
		/// </summary>
		protected CanOpenChannelPackageSegmentListFieldModel()
		{
		}

		#endregion

		#region IFilteredFieldWithMultipleValues<IPackageField<IChannelPackage>> Members

		/// <summary>
		/// Gets or sets the list of available products allowed for this field
		/// </summary>
		[XmlIgnore]
		public override IEnumerable<IProduct> AvailableProducts
		{
			// Returns null rather than an empty sequence when there are no segments, so callers
			// must check for null.
			get { return Value.Count() != 0 ? Value.ElementAt(0).AvailableProducts : null; }
			set { }
		}

		protected override void AllowProductsForSegments(IEnumerable<IProduct> products)
		{
			// Only the last segment receives the allowed products; earlier segments keep whatever
			// they already had.
			var last = Value.LastOrDefault();
			if (last != null)
				last.AllowProducts(products);
		}

		protected override ISegmentField<IChannelPackage> CreateEmptySegment()
		{
			return new ChannelPackageSegmentFieldModel(Association);
		}

		public override void AddNewSegment()
		{
			// N.B.: When adding a new segment, it's a clone of the first one
			base.AddNewSegment();

			// We need to retrieve the associated reference field value here
			if (Value.Count() > 1)
			{
				// The packages move onto the new last segment and the previous segment is emptied,
				// so only the last segment ever holds values.
				ISegmentField<IChannelPackage> segment = Value.ElementAt(Value.Count() - 2);
				this.Value.Last().Value = segment.Value;
				segment.Value = new List<IPackageField<IChannelPackage>>();
			}
		}

		public override void RemoveLastSegment()
		{
			// Removing a segment when the list is empty does nothing.
			ISegmentField<IChannelPackage> oldLastSegment = null;
			if (Value.Any())
			{
				oldLastSegment = Value.Last();
				base.RemoveLastSegment();
			}

			if (oldLastSegment == null || !Value.Any())
				return;

			// Reset the value of the reference field associated
			var segment = Value.Last();
			// The removed segment's packages are copied back onto the new last segment. If that
			// removal emptied the list, nothing is copied.
			segment.Value = oldLastSegment.Value.Copy();
		}

		#endregion

		#region Accept visitor methods

		/// <summary>
		/// OnDataQueryExecuted on each segment
		/// </summary>
		public override void OnDataQueryExecuted(IRuleResult ruleResult)
		{
			// In the default state the base handling is used; otherwise each segment is queried
			// and every segment except the last has its value cleared.
			if (IsDefault)
			{
				base.OnDataQueryExecuted(ruleResult);
				return;
			}

			// In the other case, we build the values from the segments
			foreach (ISegmentField<IChannelPackage> segment in Value)
			{
				segment.OnDataQueryExecuted(ruleResult);
				// Last() is evaluated on each pass, so the comparison works by reference against
				// the current final segment.
				if (segment != Value.Last())
					segment.Value = new List<IPackageField<IChannelPackage>>();
			}
		}
		/// <summary>
		/// OnFilterQueryExecuted on each segment
		/// </summary>
		public override void OnFilteredQueryExecuted(IRuleResult ruleResult)
		{
			foreach (ISegmentField<IChannelPackage> segment in Value)
			{
				segment.OnFilteredQueryExecuted(ruleResult);
				if (segment != Value.Last())
					segment.Value = new List<IPackageField<IChannelPackage>>();
			}
		}

		#endregion

		#region IFieldConfigurationModel Members
		public override IFieldConfigurationModel Duplicate(IFieldAssociation association = null)
		{
			var copy = new CanOpenChannelPackageSegmentListFieldModel(Association);
			this.CopyTo(copy);

			return copy;
		}
		#endregion
	}
}
