using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Area;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Field;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Metamodel;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product.Accessory;
using MELSALIO.PSxBuilder.AppConverter.V2.Product;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Application;

namespace MELSALIO.PSxBuilder.AppConverter.V2.AutoConfiguration.Field
{
	/// <summary>
	/// Specific implementation of segment list model for cables
	/// </summary>
	[XmlType("CableSegmentList")]
	public class CableSegmentListFieldModel : SegmentListFieldModelBase<IProductSelectionSegmentField>, ICableSegmentListField
	{
		#region Private fields

		/// <summary>
		/// The segment used for creating new empty segments
		/// It acts like a placeholder that can hold new available and filtered lists
		/// </summary>
		private IProductSelectionSegmentField _dummySegment;

		/// <summary>
		/// The list of the selected products for each segment
		/// Available for ease of access
		/// </summary>
		private readonly Dictionary<IProductSelectionSegmentField, IProduct> _selectedProducts = new Dictionary<IProductSelectionSegmentField, IProduct>();

		/// <summary>
		/// The computed total value of the lengths of cables in each segment
		/// </summary>
		private float _totalLength = 0;

		#endregion


		#region Constructor

		/// <summary>
		/// Default constructor
		/// </summary>
		public CableSegmentListFieldModel(IFieldAssociation association) : base(association)
		{
		}

		/// <summary>
		/// Creates a CableSegmentListFieldModel with empty association
		/// </summary>
		protected CableSegmentListFieldModel()
		{ }

		#endregion
		/// <summary>
		/// Recreates the placeholder segment and resets the value to an empty list, so every
		/// earlier segment and the cached totals are dropped; it runs again whenever Name is set.
		/// </summary>
		protected override void Initialize()
		{
			// Creating the segment that will be used to check all available and filtered products
			_dummySegment = CreateEmptySegment();
			this.DefaultValue = new List<IProductSelectionSegmentField> { };
			Value = this.DefaultValue.Copy();
		}

		#region ISegmentListField Members

		/// <summary>
		/// Returns the available list of the model
		/// </summary>
		[XmlIgnore]
		public override IEnumerable<IProduct> AvailableProducts
		{
			// Available products come from the placeholder segment, because the list itself may
			// hold no segments at all; the setter ignores any assignment.
			get { return _dummySegment.AvailableProducts; }
			set { }
		}

		#endregion

		#region Private methods
		/// <summary>
		/// Triggered when a cable selection is changed
		/// </summary>
		private void OnSelectionChanged(IFieldConfigurationModel field)
		{
			OnValueChanged();
		}
		#endregion

		#region Segment methods

		/// <summary>
		/// Adds a new cable segment with the right notification
		/// </summary>
		protected override IProductSelectionSegmentField CreateEmptySegment()
		{
			// Each new segment reports selection changes back to this list, so the total length
			// and selected products are recomputed whenever one of them changes.
			return new ProductPackageSelectionSegmentFieldModel(Association)
			{
				ChangedDelegate = OnSelectionChanged
			};
		}

		#endregion

		#region Accept visitor methods

		/// <summary>
		/// OnDataQueryExecuted on each segment and on the dummy segment
		/// </summary>
		public override void OnDataQueryExecuted(IRuleResult ruleResult)
		{
			// The placeholder is updated first so that segments duplicated from it later already
			// carry the current available products.
			_dummySegment.OnDataQueryExecuted(ruleResult);
			foreach (var segment in this.Value)
				segment.OnDataQueryExecuted(ruleResult);
		}

		/// <summary>
		/// OnFilteredQueryExecuted on each segment and on the dummy segment
		/// </summary>
		public override void OnFilteredQueryExecuted(IRuleResult ruleResult)
		{
			_dummySegment.OnFilteredQueryExecuted(ruleResult);
			foreach (var segment in this.Value)
				segment.OnFilteredQueryExecuted(ruleResult);
		}

		#endregion

		#region Events & event handlers redirections

		/// <summary>
		/// Ensures that the interface is stable when a modify occurs
		/// </summary>
		protected override void OnValueChanged()
		{
			// Rebuilds the cache from scratch: a segment with no value maps to null, and only
			// products that are ICable add to the total. For example, cables of 2.5 and 4 plus one
			// non-cable product give a total of 6.5.
			base.OnValueChanged();
			if (this.Value == null)
				return;

			_selectedProducts.Clear();
			_totalLength = 0;
			foreach (var productSelection in Value)
			{
				_selectedProducts[productSelection] = (productSelection.Value == null ? null : productSelection.SelectedProduct);

				if (productSelection.Value == null)
					continue;

				var cable = (productSelection.SelectedProduct as ICable);

				if (cable == null)
					continue;

				_totalLength += cable.Length;
			}
		}

		#endregion

		#region Specific value visitor

		/// <summary>
		/// The name of the field, for saving in the config
		/// </summary>
		[DefaultValue(null)]
		[XmlAttribute("Name")]
		public override string Name
		{
			get
			{
				return base.Name;
			}
			set
			{
				base.Name = value;
				// Setting Name reinitializes the field, which discards the current segments;
				// during deserialization the Name attribute has to be set before any segment
				// values are restored.
				this.Initialize();
			}
		}

		/// <summary>
		/// The computed length of cables
		/// </summary>
		[XmlIgnore]
		public float TotalLength { get { return _totalLength; } }

		/// <summary>
		/// The selected product of each segment
		/// </summary>
		[XmlIgnore]
		public IDictionary<IProductSelectionSegmentField, IProduct> SelectedProducts { get { return _selectedProducts; } }
		#endregion
		#region ISegmentListField<ISegmentField<IProductSelectionSegmentField>> Members

		public override void AddNewSegment()
		{
			// New segments are duplicates of the placeholder, so they inherit its available and
			// filtered lists rather than starting out empty.
			this.AddValue((IProductSelectionSegmentField)_dummySegment.Duplicate());
			
		}

		private void CopyDummySegment(IProductSelectionSegmentField segment)
		{
			_dummySegment = (IProductSelectionSegmentField)segment.Duplicate();
		}
		#endregion

		#region IFieldConfigurationModel Members

		public override IFieldConfigurationModel Duplicate(IFieldAssociation association = null)
		{
			var copy = new CableSegmentListFieldModel(this.Association);
			this.CopyTo(copy);

			// The copy's placeholder is replaced by a duplicate of this one, so the two fields
			// never share a placeholder instance.
			copy.CopyDummySegment(_dummySegment);
			return copy;
		}

		#endregion
	}
}
