/*
 * Holds a list of package fields built from the products that rule queries return, together with
 * the available and filtered candidate lists inherited from the multi-value base. Each field in
 * Value is subscribed to this model's ChangedDelegate, so replacing, adding or removing fields
 * moves that subscription and raises NotifyValueChanged. Data and filtered query results rebuild
 * the candidate lists from products, reusing existing fields with the same package reference so
 * that quantities the user entered survive. Value is then narrowed to the allowed products.
 * SerializedValue exposes the same list to XML as an object array.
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
    [XmlType]
    public class PackageListFieldModel<TPackage> : FilteredFieldWithMultipleValues<IPackageField<TPackage>>, IPackageListField<TPackage>, IAvailableProductList
        where TPackage: IProductPackage
    {
        /// <summary>
        /// Starts empty and is never set to null, because the Value setter ignores null.
        /// </summary>
        private List<IPackageField<TPackage>> _values = new List<IPackageField<TPackage>>();
        private IEnumerable<IProduct> _availableProducts;

        public PackageListFieldModel(IFieldAssociation association) : base(association)
        {
        }

        public PackageListFieldModel()
        {
        }

        [XmlIgnore]
        public IEnumerable<IPackageField<TPackage>> Value
        {
            get => _values;
            set
            {
                // Assigning null leaves the current list and its subscriptions as they are; it
                // does not clear the list.
                if (value == null) return;
                // Old fields are unsubscribed before the list is replaced, so a dropped field no
                // longer forwards its changes to this model.
                foreach (var oldField in _values.Where(v => v != null)) oldField.ChangedDelegate -= ChangedDelegate;
                _values = value.ToList();
                foreach (var newField in _values.Where(v => v != null)) newField.ChangedDelegate += ChangedDelegate;

                NotifyValueChanged();
            }
        }

        [XmlIgnore]
        public new IEnumerable<IPackageField<TPackage>> FilteredList
        {
            get => base.FilteredList;
            set
            {
                base.FilteredList = value;

                // A null filtered list leaves the previous AvailableProducts in place; otherwise
                // it becomes the product of each filtered field.
                if (FilteredList != null)
                    _availableProducts = FilteredList.Select(p => p.Value.Object).ToList();
            }
        }

        /// <summary>
        /// The typed XmlElement entries map each array item to a concrete field class, since the
        /// items are only known through an interface.
        /// </summary>
        [XmlElement]
        [XmlElement(typeof(ProductPackageFieldModel))]
        [XmlElement(typeof(ChannelPackageFieldModel))]
        public object[] SerializedValue
        {
            get => Value.Cast<object>().ToArray();
            set
            {
                // The list is cleared before it is refilled, so a null array leaves the field with
                // no values.
                _values.Clear();

                if (value != null)
                    foreach (var val in value.Cast<IPackageField<TPackage>>())
                        AddValue(val);

                // Reassigning the same list removes and re-adds each handler that AddValue
                // attached, which leaves one subscription per field and raises one more change
                // notification.
                Value = _values;
            }
        }

        [XmlIgnore]
        public IEnumerable<IProduct> AvailableProducts
        {
            get => _availableProducts;
            set => _availableProducts = value;
        }

        /// <summary>
        /// Returns null here, so every entry that CreateListFromProducts builds is null unless a
        /// subclass overrides this to create typed fields.
        /// </summary>
        protected virtual IPackageField<TPackage> CreateEmptyPackageField(IProduct product)
        {
            return null;
        }

        private IEnumerable<IPackageField<TPackage>> CreateListFromProducts(IEnumerable<IProduct> products)
        {
            var list = products.Select(CreateEmptyPackageField).ToList();

            return new List<IPackageField<TPackage>>(list);
        }

        /// <summary>
        /// Reverberates user defined quantity, into the list AvailableProduct package of each products
        /// </summary>
        private IEnumerable<IPackageField<TPackage>> PreserveUserDefinedQuantity(IEnumerable<IPackageField<TPackage>> list)
        {
            var newList = new List<IPackageField<TPackage>>();

            foreach (var packageField in list )
            {
                // Matches on the package Reference. For example, if Value holds a field for
                // reference R with quantity 3, the new list keeps that same field object instead
                // of an empty one for R.
                var field = Value?.FirstOrDefault(item => item.Value.Reference == packageField.Value.Reference);

                if (field == null)
                    field = CreateEmptyPackageField(packageField.Value.Object);

                newList.Add(field);
            }

            return newList;
        }

        protected void CopyTo(PackageListFieldModel<TPackage> target)
        {
            base.CopyTo(target);

            target.Value = new List<IPackageField<TPackage>>();
            // UpperValue is copied to the list and also pushed onto every cloned child field.
            target.UpperValue = UpperValue;

            foreach (var val in Value)
            {
                // Each child field is duplicated so the clone shares no field objects. AddValue
                // then subscribes the copies to the clone's delegate.
                var clonedField = (IPackageField<TPackage>)val.Duplicate();
                clonedField.UpperValue = UpperValue;
                target.AddValue(clonedField);
            }
        }

        public virtual void AddValue(IPackageField<TPackage> value)
        {
            _values.Add(value);
            value.ChangedDelegate += ChangedDelegate;

            NotifyValueChanged();
        }

        public virtual void RemoveValue(IPackageField<TPackage> value)
        {
            _values.Remove(value);
            value.ChangedDelegate -= ChangedDelegate;

            NotifyValueChanged();
        }

        public virtual void Clear()
        {
            _values.Clear();

            NotifyValueChanged();
        }

        public override void OnDataQueryExecuted(IRuleResult ruleResult)
        {
            base.OnDataQueryExecuted(ruleResult);

            if (ruleResult.ProductList == null)
                return;

            // Keeps only the keys of AllowedProducts whose flag is true.
            var availableProducts = AllowedProducts.Where(pair => pair.Value).Select(pair => pair.Key);

            // The order matters. The available list is built from the allowed products with
            // preserved quantities, the filtered list is a copy of it, and Value is set to it. The
            // default is then rebuilt from the rule's full product list as fresh empty fields,
            // with no quantities preserved.
            AvailableList = PreserveUserDefinedQuantity(CreateListFromProducts(availableProducts));
            FilteredList = AvailableList.ToList();
            Value = FilteredList;

            DefaultValue = CreateListFromProducts(ruleResult.ProductList.Cast<IProduct>());
        }

        public override void OnFilteredQueryExecuted(IRuleResult ruleResult)
        {
            base.OnFilteredQueryExecuted(ruleResult);

            if (ruleResult.ProductList == null)
                return;

            // For example, if the rule returns A, B and C and only A is flagged true in
            // AllowedProducts, FilteredList holds fields for all three products and Value holds
            // only the field for A.
            FilteredList = PreserveUserDefinedQuantity(CreateListFromProducts(ruleResult.ProductList.Cast<IProduct>()));

            var allowedProducts = AllowedProducts.Where(pair => pair.Value).Select(pair => pair.Key);

            Value = FilteredList.Where(item => allowedProducts.Contains(item.Value.Object));
        }

        public override void Reset()
        {
            // Keeps every field but sets its package quantity to 0.
            foreach (var packageField in Value)
            {
                var package = packageField.Value;
                package.Quantity = 0;
            }
        }

        public bool Equals(IPackageListField<TPackage> other)
        {
            try
            {
                // Compares the lists element by element with each field's Equals; any exception
                // during the comparison is reported as not equal.
                return other != null && Value.SequenceEqual(other.Value);
            }
            catch
            {
                return false;
            }
        }

        public override IFieldConfigurationModel Duplicate(IFieldAssociation association = null)
        {
            // The association argument is ignored; the clone uses this Association.
            var clone = new PackageListFieldModel<TPackage>(Association);
            CopyTo(clone);

            return clone;
        }

        public override void OnUpperLimitQueryExecuted(IRuleResult ruleResult)
        {
            base.OnUpperLimitQueryExecuted(ruleResult);
            // After the base handles the upper-limit result, it is forwarded to each package field
            // in Value.
            foreach (var field in Value)
            {
                field.OnUpperLimitQueryExecuted(ruleResult);
            }
        }
    }
}
