/*
 * Lets a field choose one product from a list of product packages and keeps three views of that
 * choice in step: the package Value, the SelectedProduct and the string Reference that is
 * serialized as an XML attribute. Data-query results set the full list, and filtered-query results
 * narrow the selectable list. Every time the list changes, the stored reference is resolved
 * against it again. When nothing matches, the selection falls back to the default reference or to
 * the first available product.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MELSALIO.PSxBuilder.Interface.AutoConfiguration.Field;
using MELSALIO.PSxBuilder.Interface.Catalog;
using System.Xml.Serialization;
using IProduct = MELSALIO.Common.Interface.Product.IProduct;
using IPackage = MELSALIO.PSxBuilder.Interface.Product.IPackage<MELSALIO.Common.Interface.Product.IProduct>;
using MELSALIO.PSxBuilder.ProductCatalog.Catalog;
using MELSALIO.PSxBuilder.ProductCatalog.PlantConfiguration.Field;
using MELSALIO.PSxBuilder.ProductCatalog.Product;
using MELSALIO.Common.ProductCatalog.Catalog;
using MELSALIO.PSxBuilder.Interface.Product;

namespace MELSALIO.PSxBuilder.ProductCatalog.Field
{
	public class ProductPackageSelectionFieldModel : FilteredFieldWithSingleValue<IPackageField<IProductPackage>>, IProductPackageSelectionField
	{
		/// <summary>
		/// Kept separately from Value so that a reference read from XML survives until a list
		/// arrives that can resolve it.
		/// </summary>
		private string _reference = string.Empty;
		private IProduct _selectedProduct;
		private IEnumerable<IProduct> _availableProducts;
		private bool _isDefaultValueComputed;

		public ProductPackageSelectionFieldModel(IFieldAssociation association)
			: base(association)
		{

		}

		protected ProductPackageSelectionFieldModel()
		{
		}

		protected virtual IPackageField<IProductPackage> CreateEmptyPackageField(IProduct product)
		{
		    return new ProductPackageFieldModel
		    {
                Value = new ProductPackage {Object = product}
            };
		}

		[XmlIgnore]
		public new IPackageField<IProductPackage> Value
		{
			get { return base.Value; }
			set
			{
				// A null package leaves _reference as it is. This is what lets an unresolved
				// reference persist when SelectedProduct finds no match.
				if (value != null && value.Value != null)
					_reference = value.Value.Reference;

				base.Value = value;
			}
		}

		[XmlAttribute]
		public string Reference
        {
			get { return _reference; }
			set
			{
				_reference = value;
				if (value == null)
					return;

				// Packages are matched on their Reference string. If there is no list or no match,
				// the selection becomes null, but _reference keeps the value just assigned.
				var targetPackage = FilteredList != null ? FilteredList.FirstOrDefault(pp => pp.Value.Reference == value) : null;
				SelectedProduct = targetPackage != null ? targetPackage.Value.Object : null;
			}
        }

        [XmlIgnore]
		public IEnumerable<IProduct> AvailableProducts
		{
			get { return _availableProducts; }
			set { _availableProducts = value; }
		}

		[XmlIgnore]
		public IProduct SelectedProduct
		{
			get { return _selectedProduct; }
			set
			{
				_selectedProduct = value;
				// The match compares product objects, not references, and it sets Value, which in
				// turn updates _reference.
				Value = FilteredList != null
							? FilteredList.FirstOrDefault(p => p.Value.Object == value)
							: null;
			}
		}

		[XmlIgnore]
		public override IEnumerable<IPackageField<IProductPackage>> FilteredList
		{
			get { return base.FilteredList; }
			set
			{
				base.FilteredList = value;

				if (FilteredList == null)
					return;

				// The product list is cached before any selection is made, because the default
				// lookup below searches this cache.
				_availableProducts = FilteredList.Select(p => p.Value.Object).ToList();

				// The stored reference is re-applied, so a previous or deserialized choice is kept
				// whenever the new list contains it.
				Reference = _reference;

				if (SelectedProduct != null)
					return;

				if (!_isDefaultValueComputed)
					GetDefaultValue();

				if (_availableProducts == null)
					return;

				// If a default reference exists but is not in the list, the selection stays null
				// and does not fall back to the first item. For example, with products A and B and
				// FallbackValue "B", B is selected; with no fallback value, A is selected.
				if (DefaultValue != null && DefaultValue.Value != null && !string.IsNullOrEmpty(DefaultValue.Value.Reference))
				{
					SelectedProduct = _availableProducts.FirstOrDefault(p => p.Reference == DefaultValue.Value.Reference);
					if (SelectedProduct != null)
						_reference = SelectedProduct.Reference;
				}
				else
				{
					SelectedProduct = _availableProducts.FirstOrDefault();
					if (SelectedProduct != null)
						_reference = SelectedProduct.Reference;
				}
			}
		}

		public override void OnDataQueryExecuted(IRuleResult ruleResult)
		{
			base.OnDataQueryExecuted(ruleResult);

			if (ruleResult.Result)
			{
				if (ruleResult.ProductList != null && ruleResult.ProductList.Any())
				{
					// AvailableList changes only for a successful, non-empty result. Otherwise the
					// previous list is kept, or an empty list is used when there was none.
					AvailableList = ruleResult.ProductList.Cast<IProduct>().Select(CreateEmptyPackageField);
				}
			}
			FilteredList = AvailableList ?? new List<IPackageField<IProductPackage>>();
		}

	    public override void OnFilteredQueryExecuted(IRuleResult ruleResult)
		{
			base.OnFilteredQueryExecuted(ruleResult);

			if (ruleResult.Result)
			{
				if (ruleResult.ProductList != null && ruleResult.ProductList.Any())
				{
					// Unlike a data query, an unsuccessful or empty filtered result leaves the
					// current filtered list unchanged.
					FilteredList = ruleResult.ProductList.Cast<IProduct>().Select(CreateEmptyPackageField);
				}
			}
		}

		protected override IPackageField<IProductPackage> GetDefaultValue()
		{
			// The default is worked out once. Later changes to FallbackValue or to the list do not
			// recompute it.
			if (_isDefaultValueComputed)
				return DefaultValue;

			if (!string.IsNullOrWhiteSpace(FallbackValue))
			{
				if (FilteredList != null)
				{
				    DefaultValue = FilteredList.FirstOrDefault(p => p.Value.Reference == FallbackValue);
				}
				else
				{
					// With no list yet, the default is built directly from the catalog product
					// that has the fallback reference.
					var catalog = CatalogManager.Instance.GetCatalog<PACCatalog>();
					DefaultValue = CreateEmptyPackageField(catalog.GetProductFromReference<IProduct>(FallbackValue));
				}
			}
			_isDefaultValueComputed = true;

			return DefaultValue;
		}

		public override void CopyTo(IFilteredFieldWithSingleValue<IPackageField<IProductPackage>> target)
		{
			base.CopyTo(target);

			var targetField = (IProductPackageSelectionField)target;
			// Only the reference is copied. The target resolves it against its own FilteredList
			// when it has one, or when a list is assigned later.
			targetField.Reference = Reference;
		}

		public override IFieldConfigurationModel Duplicate(IFieldAssociation association = null)
		{
			var model = new ProductPackageSelectionFieldModel(Association);
			CopyTo(model);
			return model;
		}
	}
}
