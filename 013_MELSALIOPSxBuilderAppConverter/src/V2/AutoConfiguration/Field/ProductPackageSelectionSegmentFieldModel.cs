/*
 * Wraps a product package selection field as one segment of a segmented selection. Most state
 * lives in an inner ProductPackageSelectionFieldModel, and this class forwards the value, default,
 * lists, reference and selected product to it. The Value and SelectedProduct setters raise
 * NotifyValueChanged after forwarding. When a data or filtered query finishes, the inner model
 * receives the result only if it succeeded with a non-empty product list. The reference last
 * stored in _reference is then applied again, so the selection can be resolved against the
 * refreshed list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Field;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Metamodel;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;

namespace MELSALIO.PSxBuilder.AppConverter.V2.AutoConfiguration.Field
{
    public class ProductPackageSelectionSegmentFieldModel : FieldValue<IProductPackageSelectionField>, IProductSelectionSegmentField
    {
        /// <summary>
        /// Inner model holding all selection state. Most properties read and write through it, and
        /// it is rebuilt whenever Name is set.
        /// </summary>
        private IProductPackageSelectionField _productPackageSelectionFieldModel;
        /// <summary>
        /// Last value passed to the Reference setter. It is kept apart from the inner model so it
        /// can be pushed again after each query result replaces the inner lists.
        /// </summary>
        private string _reference;
        /// <summary>
        /// Becomes true after the first GetDefaultValue call. From then on, that method prefers the
        /// reference of the current DefaultValue over FallbackValue.
        /// </summary>
        private bool _isDefaultValueComputed;
        private int _index;

        public ProductPackageSelectionSegmentFieldModel(IFieldAssociation association)
            : base(association)
        {
            _isDefaultValueComputed = false;
            _productPackageSelectionFieldModel = new ProductPackageSelectionFieldModel(association);
        }

        protected ProductPackageSelectionSegmentFieldModel()
        {
            _isDefaultValueComputed = false;
            // Builds the inner model from whatever Association the base holds at this point.
            _productPackageSelectionFieldModel = new ProductPackageSelectionFieldModel(Association);
        }

        [DefaultValue(null)]
        [XmlAttribute("Name")]
        public override string Name
        {
            get { return base.Name; }
            set
            {
                base.Name = value;
                // Setting Name replaces the inner model with a fresh one, so any value, lists or
                // selected product held before are dropped.
                _productPackageSelectionFieldModel = new ProductPackageSelectionFieldModel(Association);
            }
        }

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

        [XmlIgnore]
        public IEnumerable<IPackageField<IProductPackage>> AvailableList
        {
            get { return _productPackageSelectionFieldModel.AvailableList; }
            set { _productPackageSelectionFieldModel.AvailableList = value; }
        }

        [XmlIgnore]
        public IEnumerable<IPackageField<IProductPackage>> FilteredList
        {
            get { return _productPackageSelectionFieldModel.FilteredList; }
            set { _productPackageSelectionFieldModel.FilteredList = value; }
        }

        [XmlAttribute]
        public string Reference
        {
            // Reads from the selected product rather than from _reference, so this is null until
            // the inner model has a product selected.
            get { return SelectedProduct != null ? SelectedProduct.Reference : null; }
            set
            {
                _reference = value;

                // A null value is still stored in _reference but is not forwarded, so the inner
                // model keeps its current reference.
                if (value != null && _productPackageSelectionFieldModel != null) _productPackageSelectionFieldModel.Reference = _reference;
            }
        }

        [XmlIgnore]
        public IEnumerable<IProduct> AvailableProducts
        {
            get { return _productPackageSelectionFieldModel.AvailableProducts; }
        }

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
            // Only a successful result carrying at least one product reaches the inner model;
            // otherwise its lists stay as they were.
            if (ruleResult.Result && ruleResult.ProductList != null && ruleResult.ProductList.Any()) _productPackageSelectionFieldModel.OnDataQueryExecuted(ruleResult);

            // Reapplies the stored reference so the inner model can match it against the lists it
            // just received.
            Reference = _reference;
        }
        public override void OnFilteredQueryExecuted(IRuleResult ruleResult)
        {
            base.OnFilteredQueryExecuted(ruleResult);
			// The filtered result is passed to the inner model's OnDataQueryExecuted, under the
			// same success and non-empty guard as the data query.
			if (ruleResult.Result && ruleResult.ProductList != null && ruleResult.ProductList.Any()) _productPackageSelectionFieldModel.OnDataQueryExecuted(ruleResult);

            Reference = _reference;
        }
        protected string GetDefaultValue()
        {
            string defaultRef = string.Empty;
            // Once computed, a present default package wins. For example, a second call with
            // DefaultValue.Value.Reference "A" returns "A" even when FallbackValue is "B".
            if (_isDefaultValueComputed && DefaultValue != null && DefaultValue.Value != null) return DefaultValue.Value.Reference;

            // use fallback value if one is given
            if (!string.IsNullOrWhiteSpace(FallbackValue)) defaultRef = FallbackValue;

            // The first call always yields FallbackValue, or an empty string if it is blank, and
            // only then marks the default as computed.
            _isDefaultValueComputed = true;
            return defaultRef;
        }


        public bool Equals(IProductSelectionSegmentField other)
        {
            try
            {
                // Compares the two Value objects with ==, and any exception raised while reading
                // them yields false.
                return other != null && Value == other.Value;
            }
            catch
            {
                return false;
            }
        }
        public int Index { get { return _index;  } set { _index = value; } }
        public override void ApplyDefaultValue()
        {
            var defaultRef = this.GetDefaultValue();
            // Takes the first filtered entry whose package Reference equals the resolved string.
            // With no filtered list or no match, DefaultValue becomes null, but Reference is still
            // set to that string.
            DefaultValue = _productPackageSelectionFieldModel.FilteredList != null ? _productPackageSelectionFieldModel.FilteredList.FirstOrDefault(p => p.Value.Reference == defaultRef) : null;
            Reference = defaultRef;
        }

        public override void CopyTo(IFieldValue<IProductPackageSelectionField> target)
        {
            base.CopyTo(target);
            // The cast throws InvalidCastException when the target is not a segment field. Beyond
            // the base copy, only Index is carried over here.
            var segmentFieldTarget = (IProductSelectionSegmentField)target;
            segmentFieldTarget.Index = this.Index;


        }

        public override IFieldConfigurationModel Duplicate(IFieldAssociation association = null)
        {
            var cloned = new ProductPackageSelectionSegmentFieldModel(Association);

            // Copies the base state and Index first, then copies the inner package model into the
            // clone's own inner model.
            CopyTo(cloned);

            PackageListField.CopyTo(cloned.PackageListField);

            return cloned;
        }
    }
}
