/*
 * Serves as a base for fields whose value is an ordered list of segment fields. One private list
 * backs Value; AddValue, RemoveValue and Clear edit it, number the segments and subscribe to each
 * segment's change delegate so that a segment change raises this field's change. Construction runs
 * Initialize, which leaves one empty segment and a default copied from it. Data and filtered query
 * results are passed on to the segments, and for XML the list is written as typed elements through
 * SerializedValue.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MELSALIO.Common.Interface.Product;
using MELSALIO.Common.Utilities;
using MELSALIO.PSxBuilder.Interface.AutoConfiguration.Field;
using MELSALIO.PSxBuilder.Interface.Catalog;
using MELSALIO.PSxBuilder.Interface.Product;
using MELSALIO.PSxBuilder.ProductCatalog.Field;

namespace MELSALIO.PSxBuilder.ProductCatalog.PlantConfiguration
{
    public abstract class SegmentListFieldModelBase<TSegmentField> : FieldValue<IEnumerable<TSegmentField>>, ISegmentListField<TSegmentField> where TSegmentField : IFieldConfigurationModel, ISegmentField
    {
        /// <summary>
        /// The Value setter stores one ToList copy both here and in base.Value, so edits made
        /// through AddValue, RemoveValue and Clear show up in Value.
        /// </summary>
        private List<TSegmentField> _values = new List<TSegmentField>();

        protected SegmentListFieldModelBase(IFieldAssociation association)
            : base(association)
        {
            Initialize();
        }

        protected SegmentListFieldModelBase():base()
        {
            Initialize();
        }

        protected virtual void Initialize()
        {
            // This runs from both constructors, so CreateEmptySegment is called before any derived
            // constructor body has run. DefaultValue is copied right after the first empty segment
            // is added.
            this.Value = this._values;
            this.AddEmptySegment();
            this.DefaultValue = this.Value.Copy();
        }

        [System.Xml.Serialization.XmlIgnore]
        public override IEnumerable<TSegmentField> Value
        {
            get { return base.Value; }
            set
            {
                // A null value throws here because ToList is called on it. Segments assigned here
                // are neither renumbered nor subscribed to; only AddValue does that.
                base.Value = this._values = (value.ToList());
            }
        }

        /// <summary>
        /// Each listed segment type is written and read as its own element, so segments come back
        /// as the right class.
        /// </summary>
        [System.Xml.Serialization.XmlElement(typeof(ProductPackageSegmentFieldModel))]
        [System.Xml.Serialization.XmlElement(typeof(ChannelPackageSegmentFieldModel))]
        [System.Xml.Serialization.XmlElement(typeof(AutomaticSegmentFieldModel))]
        [System.Xml.Serialization.XmlElement()]
        [System.Xml.Serialization.XmlElement(typeof(ProductPackageSelectionSegmentFieldModel))]
        public object[] SerializedValue
        {
            get
            {
                return Value.Cast<object>().ToArray();
            }
            set
            {
                // A null array restores the default list.
                if (value == null)
                {
                    Value = DefaultValue;
                    return;
                }
                // On read, each segment goes through AddValue, so indexes restart at 1 and change
                // handlers are attached; the final assignment keeps base.Value pointing at the
                // rebuilt list.
                _values.Clear();
                foreach (TSegmentField segment in value.Cast<TSegmentField>())
                {
                    AddValue(segment);
                }
                Value = _values;
            }
        }

        private void OnSegmentChanged(IFieldConfigurationModel field)
        {
            this.OnValueChanged();
        }

        [System.Xml.Serialization.XmlIgnore]
        public abstract IEnumerable<IProduct> AvailableProducts { get; set; }

        public int SegmentCount
        {
            get
            {
                if (Value == null)
                {
                    return 0;
                }

                return Value.Count();
            }
        }

        public override bool IsDefault
        {
            // The comparison is segment by segment with each segment's equality, and a null
            // DefaultValue counts as not default.
            get { return DefaultValue!=null && Value.SequenceEqual(DefaultValue); }
        }

        protected void AddValue(TSegmentField value)
        {
            // Indexes are 1-based and taken from the current count: with two segments, the next
            // one gets 3.
            value.Index = _values.Count + 1;
            value.ChangedDelegate += OnSegmentChanged;
            _values.Add(value);
            this.NotifyValueChanged();
        }

        protected void RemoveValue(TSegmentField value)
        {
            // Unsubscribing first stops the removed segment from raising changes on this field.
            value.ChangedDelegate -= OnSegmentChanged;
            _values.Remove(value);
            this.NotifyValueChanged();
        }

        protected void Clear()
        {
            _values.Clear();
            this.NotifyValueChanged();
        }


        protected abstract TSegmentField CreateEmptySegment();

        public virtual void AddEmptySegment()
        {
            AddValue(CreateEmptySegment());
        }

        public virtual void AddNewSegment()
        {
            // An empty list gets an empty segment. Otherwise the last segment is cloned and
            // reset, so only the segment type is carried over.
            if (!Value.Any())
            {
                AddEmptySegment();
                return;
            }
            // The cast assumes that Duplicate returns the same segment type.
            IFieldConfigurationModel clone = this.Value.Last().Duplicate();
            clone.Reset();
            AddValue((TSegmentField)clone);
        }

        public virtual void RemoveLastSegment()
        {
            // An empty list is left as it is.
            if (Value.Any() )
            {
                RemoveValue(Value.Last());
            }
        }

        public override void OnDataQueryExecuted(IRuleResult ruleResult)
        {
            base.OnDataQueryExecuted(ruleResult);

            // An untouched list is rebuilt as a single empty segment fed with the query result,
            // while an edited list keeps its segments and passes the result to each of them.
            if (IsDefault)
            {
                Clear();
                AddEmptySegment();
                _values[0].OnDataQueryExecuted(ruleResult);
                Value = _values;
            }
            else
            {
                foreach (TSegmentField field in Value)
                {
                    field.OnDataQueryExecuted(ruleResult);
                }
            }

            // Afterwards the default becomes one fresh empty segment that has seen the same query
            // result, whatever the current value is.
            TSegmentField defaultSegment = CreateEmptySegment();
            defaultSegment.OnDataQueryExecuted(ruleResult);
            DefaultValue = new List<TSegmentField>()
                               {
                                    defaultSegment
                               };
        }

        public override void OnFilteredQueryExecuted(IRuleResult ruleResult)
        {
            // Filtered results go only to the segments; unlike OnDataQueryExecuted, the base
            // handler is not called.
            foreach (TSegmentField field in Value)
            {
                field.OnFilteredQueryExecuted(ruleResult);
            }
        }

        public override void AllowProducts(IEnumerable<IProduct> products)
        {
            // The products are listed once so that a lazy sequence is not enumerated separately
            // for the base and for each segment. AllowProductsForSegments makes one further list
            // that all segments share.
            var productList = products != null ? products.ToList() : null;
            base.AllowProducts(productList);
            this.AllowProductsForSegments(productList);
            this.NotifyValueChanged();
        }

        protected virtual void AllowProductsForSegments(IEnumerable<IProduct> products)
        {
            List<IProduct> productList = products != null ? products.ToList() : null;
            foreach (TSegmentField segment in Value)
            {
                segment.AllowProducts(productList);
            }
        }

        public void CopyTo(SegmentListFieldModelBase<TSegmentField> target)
        {
            base.CopyTo(target);
            // Segments are duplicated rather than shared, then added to the target through
            // AddValue so they get fresh indexes and change handlers wired to the target.
            List<TSegmentField> values = Value.Select(segment => segment.Duplicate()).Cast<TSegmentField>().ToList();
            target.Clear();
            foreach (TSegmentField segment in values)
            {
                target.AddValue(segment);
            }
            // This assignment puts base.Value and _values of the target back onto the same list.
            target.Value = target._values;
        }
    }

}
