/*
 * Holds one selected product package chosen from a filtered list of candidates. Value, Reference
 * and SelectedProduct feed into one another through their setters. Setting Value records the
 * package's reference, setting Reference finds the product with that reference in FilteredList,
 * and setting SelectedProduct picks the matching package as Value. A data query builds
 * AvailableList and rebuilds FilteredList from the allowed products, and a filtered query narrows
 * FilteredList to the products the rule returned. Each time FilteredList is assigned, the stored
 * reference is applied again, and if nothing matches, the default value or the first product is
 * selected instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Field;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Metamodel;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;
using MELSALIO.PSxBuilder.AppConverter.V2.Product;

namespace MELSALIO.PSxBuilder.AppConverter.V2.AutoConfiguration.Field
{
    public class ProductPackageSelectionFieldModel : FilteredFieldWithSingleValue<IPackageField<IProductPackage>>, IProductPackageSelectionField
    {
        #region Construction
        public ProductPackageSelectionFieldModel(IFieldAssociation association) : base(association)
        {
        }

        protected ProductPackageSelectionFieldModel()
        {
        }
        #endregion

        private IProduct _selectedProduct;

        private IEnumerable<IProduct> _availableProducts;
        /// <summary>
        /// This flag lets GetDefaultValue do its work only once. Later calls return the cached
        /// DefaultValue.
        /// </summary>
        private bool _isDefaultValueComputed = false;
        /// <summary>
        /// This field holds the wanted reference even while no list can resolve it, so it can be
        /// applied once FilteredList is assigned.
        /// </summary>
        private string _reference = string.Empty;

        /// <summary>
        /// Unlike the segment classes, entries created here have no association. The method is
        /// virtual so subclasses can build other package fields.
        /// </summary>
        protected virtual IPackageField<IProductPackage> CreateEmptyPackageField(IProduct product)
        {
            return new ProductPackageFieldModel() { Value = new ProductPackage() { Object = product } };
        }

        [XmlIgnore]
        public new IPackageField<IProductPackage> Value
        {
            get
            {
                return base.Value;
            }
            set
            {
                // A null package, or one with no inner value, leaves _reference as it was, so the
                // earlier reference can still be resolved later.
                if (value != null && value.Value != null) _reference = value.Value.Reference;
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
                // A null reference is stored, but no lookup is done and the selection stays as it
                // is.
                if (value == null) return;
                // If FilteredList is null, pp is null, so SelectedProduct and Value become null
                // while _reference keeps the string. If two packages share the reference, the
                // first one wins.
                var pp = FilteredList?.FirstOrDefault(p => p.Value.Reference == value);
                SelectedProduct = pp?.Value.Object;
            }
        }

        [XmlIgnore]
        public IEnumerable<IProduct> AvailableProducts
        {
            get { return _availableProducts; }
            set
            {
                _availableProducts = value;
            }
        }

        [XmlIgnore]
        public IProduct SelectedProduct
        {
            get { return _selectedProduct; }
            set
            {
                _selectedProduct = value;
                // When nothing matches, or there is no list yet, Value becomes null while
                // _selectedProduct still holds the product.
                Value = FilteredList?.FirstOrDefault(p => p.Value.Object == value);
            }
        }

        [XmlIgnore]
        public override IEnumerable<IPackageField<IProductPackage>> FilteredList
        {
            get
            {
                return base.FilteredList;
            }
            set
            {
                base.FilteredList = value;
                if (FilteredList == null) return;
                // The product list is copied once with ToList, so later lookups don't enumerate
                // FilteredList again.
                _availableProducts = FilteredList.Select(p => p.Value.Object).ToList();
                // The stored reference is applied again to the new list, and a match from it is
                // kept over any default.
                Reference = _reference;

                if (SelectedProduct != null)
                    return;

                // Example: with products A and B and a DefaultValue reference of "B", B is
                // selected. If B is absent, the next step picks A. With an empty list, the
                // selection stays null.
                if (DefaultValue != null && DefaultValue.Value != null 
                    && !string.IsNullOrEmpty(DefaultValue.Value.Reference))
                    SelectedProduct = _availableProducts.FirstOrDefault(p => p.Reference == DefaultValue.Value.Reference);

                if (SelectedProduct == null)
                    SelectedProduct = _availableProducts.FirstOrDefault();
            }
        }

        public override void OnDataQueryExecuted(IRuleResult ruleResult)
        {
            base.OnDataQueryExecuted(ruleResult);
            // AvailableList is replaced only by a successful result that has at least one product.
            // Otherwise the earlier list stays.
            if (ruleResult.Result && ruleResult.ProductList != null && ruleResult.ProductList.Any())
                AvailableList = ruleResult.ProductList.Cast<IProduct>().Select(CreateEmptyPackageField);

            // FilteredList is rebuilt on every data query, whatever the result, from the
            // AllowedProducts entries whose Value is true.
            IEnumerable<IProduct> allowedProducts = AllowedProducts.Where(pair => pair.Value).Select(pair => pair.Key);
            FilteredList = allowedProducts.Select(CreateEmptyPackageField);
        }

        public override void OnFilteredQueryExecuted(IRuleResult ruleResult)
        {
            base.OnFilteredQueryExecuted(ruleResult);
            if (ruleResult.Result && ruleResult.ProductList != null && ruleResult.ProductList.Any())
            {

                IEnumerable<IProduct> allowedProducts = AllowedProducts.Where(pair => pair.Value).Select(pair => pair.Key);
                // This keeps the rule's products in their order, minus any that are not allowed. A
                // failed or empty result leaves FilteredList untouched.
                FilteredList = ruleResult.ProductList.Cast<IProduct>().
                        Where(product => allowedProducts.Contains(product)).Select(CreateEmptyPackageField);
            }
        }

        #region Overrides of FilteredFieldWithSingleValue<IPackageField<IProductPackage>>
        protected override IPackageField<IProductPackage> GetDefaultValue()
        {
            if (_isDefaultValueComputed) return DefaultValue;
            // Without a FallbackValue, DefaultValue is returned unchanged.
            if (!string.IsNullOrWhiteSpace(FallbackValue))
            {
                // If no list exists yet, the current SelectedProduct is wrapped, which may be
                // null. Otherwise the lookup gives null when no package has the fallback
                // reference.
                DefaultValue = FilteredList == null ? CreateEmptyPackageField(SelectedProduct) : 
                    FilteredList.FirstOrDefault(p => p.Value.Reference == FallbackValue);
                // Setting Reference also makes the fallback the current selection when the list
                // can resolve it.
                Reference = FallbackValue;
            }

            _isDefaultValueComputed = true;
            return DefaultValue;
        }

        public override void CopyTo(IFilteredFieldWithSingleValue<IPackageField<IProductPackage>> target)
        {
            base.CopyTo(target);
            // The target must implement IProductPackageSelectionField, or the cast throws
            // InvalidCastException.
            var productTarget = (IProductPackageSelectionField)target;
            // The reference is set after base.CopyTo, so the target resolves it against whatever
            // list the base copy gave it.
            productTarget.Reference = Reference;
        }

        public override IFieldConfigurationModel Duplicate(IFieldAssociation association = null)
        {
            // Creates a new field on this field's Association. CopyTo then brings over the base
            // state and the Reference.
            ProductPackageSelectionFieldModel result = new ProductPackageSelectionFieldModel(Association);
            CopyTo(result);
            return result;
        }
        #endregion
    }
}
