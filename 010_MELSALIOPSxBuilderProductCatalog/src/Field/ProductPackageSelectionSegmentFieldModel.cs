/*
 * Holds one product selection inside a segment by wrapping an inner product package selection
 * field. Value, default, lists, available products and the selected product are forwarded to it,
 * and writes to Value and SelectedProduct raise a value change. A product reference is also kept
 * locally, so it survives while nothing is selected and can be pushed into the inner field again
 * after each data or filter query. The default reference comes from FallbackValue on the first
 * resolution and afterwards from the chosen default entry.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;
using MELSALIO.Common.Interface.Product;
using MELSALIO.PSxBuilder.Interface.AutoConfiguration.Field;
using MELSALIO.PSxBuilder.Interface.Catalog;
using MELSALIO.PSxBuilder.Interface.Product;
using MELSALIO.PSxBuilder.ProductCatalog.PlantConfiguration;

namespace MELSALIO.PSxBuilder.ProductCatalog.Field
{
    public class ProductPackageSelectionSegmentFieldModel : FieldValue<IProductPackageSelectionField>, IProductSelectionSegmentField
    {
        private IProductPackageSelectionField _productPackageSelectionFieldModel;
        private string _reference;
        private IPackageField<IProductPackage> _selectedValue;
        private IProduct _selectedProduct;
        private IEnumerable<IProduct> _availableProducts;

        private bool _isDefaultValueComputed;

        public ProductPackageSelectionSegmentFieldModel(IFieldAssociation association) : base(association)
        {
            // The inner field owns all selection state, so replacing it, as the Name setter does,
            // discards that state.
            _productPackageSelectionFieldModel = new ProductPackageSelectionFieldModel(association);
        }

        protected ProductPackageSelectionSegmentFieldModel()
        {
            _productPackageSelectionFieldModel = new ProductPackageSelectionFieldModel(Association);
        }

        [XmlAttribute("Name")]
        [DefaultValue((string) null)]
        public override string Name
        {
            get
            {
                return base.Name;
            }
            set
            {
                base.Name = value;
                // Setting Name rebuilds the inner field from the current Association, losing any
                // selection, lists or reference held by the previous inner field.
                _productPackageSelectionFieldModel = new ProductPackageSelectionFieldModel(Association);
            }
        }

        /// <summary>
        ///     Gets the selected value
        /// </summary>
        [XmlIgnore]
        public IPackageField<IProductPackage> Value
        {
            get { return _productPackageSelectionFieldModel.Value; }
            set 
            {
                _productPackageSelectionFieldModel.Value = value;
                NotifyValueChanged();
            }
        }

        [XmlIgnore]
        public IPackageField<IProductPackage> DefaultValue
        {
            get { return _productPackageSelectionFieldModel.DefaultValue; }
            set { _productPackageSelectionFieldModel.DefaultValue = value; }
        }

        /// <summary>
        ///     Gets the available products collection, which could not be referenced by a similar field of the current instance's
        ///     container.
        /// </summary>
        [XmlIgnore]
        public IEnumerable<IPackageField<IProductPackage>> AvailableList
        {
            get { return _productPackageSelectionFieldModel.AvailableList; }
            set { _productPackageSelectionFieldModel.AvailableList = value; }
        }

        /// <summary>
        ///     Gets the filter product collection, which could be referenced by a similar field of the current instance's
        ///     container.
        /// </summary>
        [XmlIgnore]
        public IEnumerable<IPackageField<IProductPackage>> FilteredList
        {
            get { return _productPackageSelectionFieldModel.FilteredList; }
            set { _productPackageSelectionFieldModel.FilteredList = value; }
        }

        [XmlAttribute]
        public string Reference
        {
            get
            {
                // Reads from the selected product, or the stored reference when nothing is selected.
                return SelectedProduct != null ? SelectedProduct.Reference : _reference;
            }
            set
            {
                // The local copy is stored even when null, but a null is not forwarded, so the
                // inner field keeps its previous reference.
                _reference = value;
                if (value == null)
                {
                    return;
                }

                if (_productPackageSelectionFieldModel != null)
                {
                    _productPackageSelectionFieldModel.Reference = _reference;
                }
            }
        }

        /// <summary>
        /// Gets the set of product available list
        /// </summary>
        [XmlIgnore]
        public IEnumerable<IProduct> AvailableProducts
        {
            get { return _productPackageSelectionFieldModel.AvailableProducts; }
            set { _productPackageSelectionFieldModel.AvailableProducts = value; }
        }

        /// <summary>
        ///     Gets or sets the product selecetd in a context
        /// </summary>
        [XmlIgnore]
        public IProduct SelectedProduct
        {
            get { return _productPackageSelectionFieldModel.SelectedProduct; }
            set
            {
                _productPackageSelectionFieldModel.SelectedProduct = value;
                NotifyValueChanged();
            }
        }

        [XmlIgnore]
        public IProductPackageSelectionField PackageListField
        {
            get { return _productPackageSelectionFieldModel; }
            set { _productPackageSelectionFieldModel = value; }
        }

        public override void OnDataQueryExecuted(IRuleResult ruleResult)
        {
            base.OnDataQueryExecuted(ruleResult);
            // Only a successful result with at least one product reaches the inner field; an empty
            // or failed result leaves its lists untouched.
            if (ruleResult.Result && ruleResult.ProductList != null && ruleResult.ProductList.Any())
            {
                _productPackageSelectionFieldModel.OnDataQueryExecuted(ruleResult);
            }

            // Re-applies the stored reference so that the inner field, possibly refreshed with new
            // products, receives it again; a null stored reference is not forwarded.
            Reference = _reference;
        }

        public override void OnFilteredQueryExecuted(IRuleResult ruleResult)
        {
            base.OnFilteredQueryExecuted(ruleResult);
            // Gated like the data query, and the result is passed to the inner field's data-query
            // handler.
            if (ruleResult.Result && ruleResult.ProductList != null && ruleResult.ProductList.Any())
            {
                _productPackageSelectionFieldModel.OnDataQueryExecuted(ruleResult);
            }

            Reference = _reference;
        }

        /// <summary>
        /// Example: with FallbackValue "X", the first call returns "X" and sets the flag;
        /// ApplyDefaultValue then stores the filtered entry referencing "X" as DefaultValue, and
        /// later calls return that entry's reference. If no entry matched, DefaultValue stays null,
        /// and later calls fall back to FallbackValue again, or to an empty string when it is
        /// blank.
        /// </summary>
        protected string GetDefaultValue()
        {
            string defaultValue = string.Empty;
            if (_isDefaultValueComputed && DefaultValue != null && DefaultValue.Value != null)
            {
                return DefaultValue.Value.Reference;
            }

            if (!string.IsNullOrWhiteSpace(FallbackValue))
            {
                defaultValue = FallbackValue;
            }

            _isDefaultValueComputed = true;
            return defaultValue;
        }

        public bool Equals(IProductSelectionSegmentField other)
        {
            try
            {
                // Compares the Value objects by reference, since == on interface types is
                // reference equality; any exception while reading other.Value yields false.
                return other != null && Value == other.Value;
            }
            catch
            {
                return false;
            }
        }

        [XmlAttribute]
        public int Index { get; set; }
        public override void ApplyDefaultValue()
        {
            string defaultRef = GetDefaultValue();
            // FirstOrDefault gives null when no filtered entry has the default reference, leaving
            // DefaultValue empty; the reference is still stored and, unless null, forwarded.
            DefaultValue = _productPackageSelectionFieldModel.FilteredList.FirstOrDefault(p => p.Value.Reference == defaultRef);
            Reference = defaultRef;
        }

        public override void CopyTo(IFieldValue<IProductPackageSelectionField > target)
        {
            base.CopyTo(target);
            // The cast throws InvalidCastException when the target is not an
            // IProductSelectionSegmentField; only Index is added to what the base copy transfers.
            IProductSelectionSegmentField segmentTarget = (IProductSelectionSegmentField) target;
            segmentTarget.Index = Index;
        }

        public override IFieldConfigurationModel Duplicate(IFieldAssociation association = null)
        {
            var target = new ProductPackageSelectionSegmentFieldModel(association ?? Association);
            this.CopyTo(target);
            // CopyTo above transfers only the base state and Index, so the inner selection field
            // is copied onto the new instance's inner field here.
            PackageListField.CopyTo(target.PackageListField);
            return target;
        }
    }
}
