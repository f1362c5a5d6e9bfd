/*
 * Keeps a list of package fields, each wrapping one product, and rebuilds it from the product list
 * of each data or filtered rule result. A data result sets the available list, the filtered list
 * and the value; a filtered result sets only the filtered list and the value. Before a rebuild
 * replaces the value, existing fields whose package Reference matches are reused, so their
 * quantities carry over. Fields in the value have this list's ChangedDelegate attached, and
 * adding, removing or replacing fields raises the value-changed notification.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using MELSALIO.Common.Interface.Product;
using MELSALIO.PSxBuilder.Interface.AutoConfiguration.Field;
using MELSALIO.PSxBuilder.Interface.Catalog;
using MELSALIO.PSxBuilder.Interface.Product;
using MELSALIO.PSxBuilder.ProductCatalog.PlantConfiguration.Field;

namespace MELSALIO.PSxBuilder.ProductCatalog.Field
{
    [XmlType]
    public class PackageListFieldModel<TPackage> : FilteredFieldWithMultipleValues<IPackageField<TPackage>>, IPackageListField<TPackage> where TPackage: IProductPackage
    {
        #region Fields

        /// <summary>
        /// Never null: it starts empty and the Value setter ignores null, so readers need no null
        /// check.
        /// </summary>
        private List<IPackageField<TPackage>> _values = new List<IPackageField<TPackage>>();
        /// <summary>
        /// Derived from the filtered list whenever that list is set to non-null, or assigned
        /// directly through AvailableProducts.
        /// </summary>
        private IEnumerable<IProduct> _availableProducts;
        private int _upperValue;

        #endregion

        #region Constructors

        public PackageListFieldModel(IFieldAssociation association) : base(association) {
        }

        public PackageListFieldModel() {
        }

        #endregion

        #region IPackageListField<TPackage> Members

        [XmlIgnore]
        public IEnumerable<IPackageField<TPackage>> Value {
            get { return _values; }
            // The delegate is detached from the old fields before the new sequence is copied, so a
            // field in both lists ends up subscribed once. Null entries are skipped for wiring but
            // stay in the list, and assigning null leaves both value and subscriptions as they
            // were.
            set {
                if( value == null )
                    return;

                foreach( IPackageField<TPackage> oldField in _values.Where(v => v != null) )
                    oldField.ChangedDelegate -= ChangedDelegate;
                _values = value.ToList();
                foreach( IPackageField<TPackage> newField in _values.Where(v => v != null) )
                    newField.ChangedDelegate += ChangedDelegate;
                NotifyValueChanged();
            }
        }

        [XmlIgnore]
        public new IEnumerable<IPackageField<TPackage>> FilteredList {
            get { return base.FilteredList; }
            // After the base stores the list, the products are read from each field's package
            // Object, so available products follow the new filtered list.
            set {
                base.FilteredList = value;

                if( FilteredList == null )
                    return;

                _availableProducts = FilteredList.Select(p => p.Value.Object).ToList();
            }
        }
                              
        [XmlElement]
        [XmlElement( typeof(ProductPackageFieldModel) )]
        [XmlElement( typeof(ChannelPackageFieldModel) )]
        public object[] SerializedValue {
            get { return Value.Cast<object>().ToArray(); }
            // AddValue subscribes each field; reassigning through Value then unsubscribes and
            // resubscribes them, leaving one subscription per field, and makes _values a fresh
            // copy.
            set {
                _values.Clear();

                if( value != null ) {
                    foreach( IPackageField<TPackage> package in value.Cast<IPackageField<TPackage>>() )
                        AddValue(package);
                }
                Value = _values;
            }
        }

        [XmlIgnore]
        public IEnumerable<IProduct> AvailableProducts {
            get { return _availableProducts; }
            set { _availableProducts = value; }
        }

        #endregion

        protected virtual IPackageField<TPackage> CreateEmptyPackageField(IProduct product) {
            return null;
        }

        private IEnumerable<IPackageField<TPackage>> CreateListFromProducts(IEnumerable<IProduct> products) {
            List<IPackageField<TPackage>> fields = products.Select(CreateEmptyPackageField).ToList();
            return new List<IPackageField<TPackage>>(fields);
        }

        /// <summary>
        /// Example: if Value holds a field for Reference R1 with Quantity 3 and the new list has R1
        /// and R2, the result is that same R1 field, still at 3, followed by a fresh field for R2.
        /// </summary>
        private IEnumerable<IPackageField<TPackage>> PreserveUserDefinedQuantity(IEnumerable<IPackageField<TPackage>> list) {
            var userSelectedList = new List<IPackageField<TPackage>>();
            foreach( IPackageField<TPackage> packageField in list ) {
                IPackageField<TPackage> userSelected = Value?.FirstOrDefault(item => item.Value.Reference == packageField.Value.Reference);
                if (userSelected == null)
                    userSelected = CreateEmptyPackageField(packageField.Value.Object);
                userSelectedList.Add(userSelected);
            }
            return userSelectedList;
        }

        /// <summary>
        /// Each field is duplicated, given the list's UpperValue and added through AddValue, so the
        /// copy holds new field objects wired to the target's ChangedDelegate.
        /// </summary>
        protected void CopyTo(PackageListFieldModel<TPackage> target) {
            base.CopyTo(target);

            target.Value = new List<IPackageField<TPackage>>();
            target.UpperValue = UpperValue;
            foreach (IPackageField<TPackage> packageField in Value) {
                var packageFieldCopy = (IPackageField<TPackage>) packageField.Duplicate();
                packageFieldCopy.UpperValue = UpperValue;
                target.AddValue(packageFieldCopy);
            }
        }

        public virtual void AddValue(IPackageField<TPackage> value) {
            _values.Add(value);
            value.ChangedDelegate += ChangedDelegate;
            NotifyValueChanged();
        }

        public virtual void RemoveValue(IPackageField<TPackage> value) {
            _values.Remove(value);
            value.ChangedDelegate -= ChangedDelegate;
            NotifyValueChanged();
        }

        public virtual void Clear() {
            _values.Clear();
            NotifyValueChanged();
        }

        public override void OnDataQueryExecuted(IRuleResult ruleResult) {
            base.OnDataQueryExecuted(ruleResult);

            if( ruleResult.ProductList == null )
                return;

            // The value becomes the filtered list itself, so the available list, the filtered list
            // and the value start with the same fields. DefaultValue is built without reuse, so it
            // holds fresh fields.
            AvailableList = PreserveUserDefinedQuantity(CreateListFromProducts(ruleResult.ProductList.Cast<IProduct>()));
            FilteredList = AvailableList.ToList();
            Value = FilteredList;

            //Workaround: when ChangedDelegate is fired CascadingPanel.RequestChildUpdate() evaluates Available changed but Value has not changed yet.
            DefaultValue = CreateListFromProducts(ruleResult.ProductList.Cast<IProduct>());
        }
        
        public override void OnFilteredQueryExecuted(IRuleResult ruleResult) {
            base.OnFilteredQueryExecuted(ruleResult);

            if( ruleResult.ProductList == null )
                return;

            // AvailableList keeps what the last data query set; only the filtered list and the
            // value follow this result.
            FilteredList = PreserveUserDefinedQuantity(CreateListFromProducts(ruleResult.ProductList.Cast<IProduct>()));
            Value = FilteredList;
        }

        /// <summary>
        /// Keeps every field in place and zeroes each package's Quantity instead of removing
        /// fields.
        /// </summary>
        public override void Reset() {
            foreach( IPackageField<TPackage> package in Value ) {
                package.Value.Quantity = 0;
            }
        }

        #region Equatable<IPackageListField<TPackage>>
        public bool Equals( IPackageListField<TPackage> other ) {
            if( other == null )
                return false;

            // SequenceEqual compares the fields pairwise, in order, using their own equality; any
            // exception, such as one from a null other.Value, yields false.
            try {
                return Value.SequenceEqual(other.Value);
            }
            catch {
                return false;
            }
        }
        #endregion

        public override IFieldConfigurationModel Duplicate(IFieldAssociation association = null) {
            var target = new PackageListFieldModel<TPackage>(Association);
            CopyTo(target);
            return target;
        }

        /// <summary>
        /// The base handling runs first, then each field in the value gets the same result.
        /// </summary>
        public override void OnUpperLimitQueryExecuted(IRuleResult ruleResult)
        {
            base.OnUpperLimitQueryExecuted(ruleResult);
            foreach (IPackageField<TPackage> packageField in Value)
            {
                packageField.OnUpperLimitQueryExecuted(ruleResult);
            }
        }
    }
}
