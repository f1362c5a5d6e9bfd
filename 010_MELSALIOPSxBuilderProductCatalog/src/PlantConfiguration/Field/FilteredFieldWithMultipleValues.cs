/*
 * Serves as a base for fields whose value is a list of items picked from query-supplied lists. The
 * current and default selections live in two private lists that are never null; AvailableList and
 * FilteredList come from queries and stay null until set. ApplyDefaultValue uses an explicit
 * default when one was set, and otherwise falls back to FilteredList. Both CopyTo variants copy
 * every list so that source and target share none of them. An upper-limit query result is parsed
 * into UpperValue.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MELSALIO.PSxBuilder.Interface.AutoConfiguration.Field;
using MELSALIO.PSxBuilder.Interface.Catalog;
using MELSALIO.PSxBuilder.Interface.Product;
using MELSALIO.Common.Utilities;
using System.Xml.Serialization;
using MELSALIO.PSxBuilder.ProductCatalog.PlantConfiguration;

namespace MELSALIO.PSxBuilder.ProductCatalog.PlantConfiguration.Field
{
    public abstract class FilteredFieldWithMultipleValues<TValue> :
        FieldValue<TValue>, 
        IFilteredFieldWithMultipleValues<TValue>
    {
        /// <summary>
        /// The Value and DefaultValue setters replace these lists with ToList snapshots, so later
        /// changes to a caller's sequence do not reach the field.
        /// </summary>
        private List<TValue> _values = new List<TValue>();
        private List<TValue> _defaultValues = new List<TValue>();

        protected FilteredFieldWithMultipleValues(IFieldAssociation association)
            : base(association)
        {
            FilteredList = null;
            AvailableList = null;
        }
        
        protected FilteredFieldWithMultipleValues():base()
        {
            FilteredList = null;
            AvailableList = null;
        }

        [XmlIgnore]
        public IEnumerable<TValue> Value
        {
            get
            {
                return _values;
            }
            set
            {
                // A null assignment empties the list in place and raises no change notification,
                // unlike a non-null assignment.
                if (value == null)
                {
                    _values.Clear();
                    return;
                }

                _values = value.ToList();
                this.NotifyValueChanged();
            }
        }
        
        [XmlIgnore]
        public IEnumerable<TValue> DefaultValue
        {
            get
            {
                return _defaultValues;
            }
            set
            {
                if (value == null)
                {
                    _defaultValues.Clear();
                    return;
                }

                _defaultValues = value.ToList();
                // Setting a default marks it as computed, so GetDefaultValue returns it instead of
                // FilteredList; clearing with null leaves the flag as it was.
                IsDefaultValueComputed = true;
            }
        }

        [XmlIgnore]
        public override bool IsDefault
        {
            get
            {
                // A multiple-value field never reports itself as default.
                return false;
            }
        }

        [XmlIgnore]
        public IEnumerable<TValue> AvailableList { get; set; }
        [XmlIgnore]
        public IEnumerable<TValue> FilteredList { get; set; }

        /// <summary>
        /// Returns the explicit default when one was set, and otherwise returns FilteredList,
        /// marking the default computed only if FilteredList exists. With neither, it returns null
        /// and the flag stays false.
        /// </summary>
        protected IEnumerable<TValue> GetDefaultValue()
        {
            if (IsDefaultValueComputed)
            {
                return DefaultValue;
            }

            // if query has not returned default value, compute it
            if (FilteredList != null)
            {
                IsDefaultValueComputed = true;
            }
            return FilteredList;
        }

        public override void ApplyDefaultValue()
        {
            var defaultValue = GetDefaultValue();
            // Example: with no default set and FilteredList [a, b], the flag becomes true,
            // _defaultValues becomes [a, b] and Value becomes a separate copy of it. If no default
            // is available, _defaultValues keeps its old contents.
            if (IsDefaultValueComputed)
            {
                _defaultValues = defaultValue.ToList();
            }
            this.Value = _defaultValues;
        }
        
        public void CopyTo(IFilteredFieldWithMultipleValues<TValue> target)
        {
            base.CopyTo(target);
            // AvailableList and FilteredList are copied only when present here, and a null here
            // sets null on the target.
            target.DefaultValue = DefaultValue.ToList();
            target.Value = Value.ToList();
            target.AvailableList = AvailableList != null ? AvailableList.ToList() : null;
            target.FilteredList = FilteredList != null ? FilteredList.ToList() : null;
        }

        public new void CopyTo(IFieldValue<IEnumerable<TValue>> target)
        {
            base.CopyTo(target);
            target.DefaultValue = DefaultValue.ToList();
            target.Value = Value.ToList();

            // The cast throws if the target is not a filtered multiple-value field.
            IFilteredFieldWithMultipleValues<TValue> filteredTarget = (IFilteredFieldWithMultipleValues<TValue>) target;
            filteredTarget.AvailableList = AvailableList != null ? AvailableList.ToList() : null;
            filteredTarget.FilteredList = FilteredList != null ? FilteredList.ToList() : null;
         }

        /// <summary>
        /// make the necessary concerning handlers calling after a query execution on the upper limit of the multiple field model.
        /// </summary>
        /// <param name="ruleResult">RuleResult from query execution on upper limit.</param>
        public override void OnUpperLimitQueryExecuted(IRuleResult ruleResult)
        {
            try
            {
                // A non-string attachment makes the cast throw, and the error is logged. A string
                // that cannot be parsed sets UpperValue to 0, because TryParse leaves parsedValue at 0.
                string returnedValue = (string)ruleResult.Attachements["ReturnedValue"];
                int parsedValue = 0;
                int.TryParse(returnedValue, out parsedValue);
                this.UpperValue = parsedValue;
            }
            catch (Exception)
            {
                ApplicationContext.Logger.Error("Cannot parse value {0} !", ruleResult.Attachements["ReturnedValue"]);
            }
        }
    }
}
