/*
 * Keeps an ordered list of cable segments, each a product-package selection, and works out the
 * chosen product per segment and the sum of the selected cables' lengths. A hidden template
 * segment receives every query result and is cloned whenever a segment is added, so new segments
 * start with the template's current product list. Query results go to the template and then to
 * each existing segment. Segments built by CreateEmptySegment report selection changes back here,
 * and OnValueChanged then rebuilds the product map and the total length.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using MELSALIO.Common.Interface.Product;
using MELSALIO.PSxBuilder.Interface.AutoConfiguration.Field;
using MELSALIO.PSxBuilder.Interface.Catalog;
using MELSALIO.PSxBuilder.Interface.Product.Accessory;
using MELSALIO.PSxBuilder.ProductCatalog.PlantConfiguration;
using IRuleResult = MELSALIO.PSxBuilder.Interface.Product.IRuleResult;

namespace MELSALIO.PSxBuilder.ProductCatalog.Field
{
	[XmlType("CableSegmentList")]
	public class CableSegmentListFieldModel : SegmentListFieldModelBase<IProductSelectionSegmentField>, ICableSegmentListField
	{
		private float _totalLength;
		/// <summary>
		/// Template segment: it is never part of Value, but it supplies AvailableProducts and is
		/// the source that AddNewSegment clones.
		/// </summary>
		private IProductSelectionSegmentField _dummySegment;

		/// <summary>
		/// Keyed by segment instance and rebuilt by OnValueChanged; the value is null for a segment
		/// that has nothing selected.
		/// </summary>
		readonly Dictionary<IProductSelectionSegmentField, IProduct> _selectedProducts =
			new Dictionary<IProductSelectionSegmentField, IProduct>();

		public CableSegmentListFieldModel(IFieldAssociation association) : base(association)
		{
		}

		protected CableSegmentListFieldModel()
		{
		}

		protected override void Initialize()
		{
			_dummySegment = CreateEmptySegment();
			DefaultValue = new List<IProductSelectionSegmentField>();
			Value = new List<IProductSelectionSegmentField>();
		}

		[XmlIgnore]
		public override IEnumerable<IProduct> AvailableProducts
		{
			get { return _dummySegment.AvailableProducts; }
			// Assignments are discarded, so the list always reflects the template segment's
			// products.
			set {}
		}

		private void OnSelectionChanged(IFieldConfigurationModel field)
		{
			OnValueChanged();
		}

		protected override IProductSelectionSegmentField CreateEmptySegment()
		{
			// The delegate routes a selection change inside a segment into OnValueChanged, so the
			// total length and the product map stay current.
			return new ProductPackageSelectionSegmentFieldModel(Association)
				{ ChangedDelegate = OnSelectionChanged };
		}

		public override void OnDataQueryExecuted(IRuleResult ruleResult)
		{
			// The template is updated before the segments, so a segment added afterwards is cloned
			// from a template that already holds the new products.
			SetupAllowedProducts(ruleResult);
			//for the _dummySegment
			_dummySegment.OnDataQueryExecuted(ruleResult);
			foreach (var segment in Value)
				segment.OnDataQueryExecuted(ruleResult);
		}

		public override void OnFilteredQueryExecuted(IRuleResult ruleResult)
		{
			//for the _dummySegment
			_dummySegment.OnFilteredQueryExecuted(ruleResult);
			foreach (var segment in Value)
				segment.OnFilteredQueryExecuted(ruleResult);
		}

		protected override void OnValueChanged()
		{
			base.OnValueChanged();
			if (Value == null)
				return;

			// Both results are rebuilt from scratch. For example, segments holding cables of
			// length 10 and 5 plus one empty segment give a total of 15 and three map entries, the
			// last one null.
			_selectedProducts.Clear();
			_totalLength = 0f;

			foreach (var segment in Value)
			{
				_selectedProducts[segment] = segment.Value != null ? segment.SelectedProduct : null;

				if (segment.Value == null)
					continue;

				var cable = segment.SelectedProduct as ICable;
				// Selected products that are not ICable are kept in the map but add nothing to the
				// length.
				if (cable != null)
					_totalLength += cable.Length;
			}
		}

		[DefaultValue(null)]
		[XmlAttribute("Name")]
		public override string Name
		{
			get { return base.Name; }
			set
			{
				base.Name = value;
				// Setting Name re-runs Initialize, which replaces the template and empties Value,
				// so segments added before the name is set are lost.
				Initialize();
			}
		}

		[XmlIgnore]
		public float TotalLength
		{
			get { return _totalLength; }
		}

		[XmlIgnore]
		public IDictionary<IProductSelectionSegmentField, IProduct> SelectedProducts
		{
			get { return _selectedProducts; }
		}

		public override void AddNewSegment()
		{
			// Each new segment is an independent clone of the template rather than the template
			// itself.
			AddValue((IProductSelectionSegmentField)_dummySegment.Duplicate());
		}

		private void CopyDummySegment(IProductSelectionSegmentField segment)
		{
			_dummySegment = (IProductSelectionSegmentField)segment.Duplicate();
		}


		public override IFieldConfigurationModel Duplicate(IFieldAssociation association = null)
        {
            var model = new CableSegmentListFieldModel(Association);
            CopyTo(model);
            // After CopyTo, the copy gets its own clone of the template, so later changes to
            // either template do not affect the other.
            model.CopyDummySegment(_dummySegment);
            return model;
        }
    }
}
