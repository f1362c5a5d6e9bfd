/*
 * Implements a list field whose value is an ordered sequence of segment fields held in one private
 * list. AddValue and RemoveValue edit that list, and AddValue numbers each segment from 1 and
 * subscribes it, so a change in any segment raises the list's own change. SerializedValue exposes
 * the segments to XmlSerializer as an object array and rebuilds the list on read. Rule results and
 * allowed products are passed to every segment.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Xml.Serialization;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Area;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Field;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Metamodel;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;
using MELSALIO.PSxBuilder.AppConverter.V2.Product;

namespace MELSALIO.PSxBuilder.AppConverter.V2.AutoConfiguration.Field
{
    public abstract class
        SegmentListFieldModelBase<TSegmentField> : FieldValue<IEnumerable<TSegmentField>>, ISegmentListField<TSegmentField>
        where TSegmentField : IFieldConfigurationModel, ISegmentField
    {
        [XmlIgnore]
        public abstract IEnumerable<IProduct> AvailableProducts { get; set; }

        private List<TSegmentField> _values = new List<TSegmentField>();

        protected SegmentListFieldModelBase(IFieldAssociation association)
            : base(association)
        {
            Initialize();
        }

        protected SegmentListFieldModelBase()
        {
            Initialize();
        }

        protected virtual void Initialize()
        {
            // The setter turns _values into a fresh list shared with the base value. One empty
            // segment is then added, and a copy of that one-segment list becomes the default that
            // IsDefault compares with.
            Value = _values;

            AddEmptySegment();
            DefaultValue = Value.Copy();
        }

        [XmlIgnore]
        public override IEnumerable<TSegmentField> Value
        {
            get { return base.Value; }
            // The same new list becomes both _values and the base value, so later edits to _values
            // show up in Value; assigning null throws from ToList.
            set { base.Value = _values = value.ToList(); }
        }

        [XmlElement(typeof(ProductPackageSelectionSegmentFieldModel))]
        [XmlElement(typeof(AutomaticSegmentFieldModel))]
        [XmlElement(typeof(ChannelPackageSegmentFieldModel))]
        [XmlElement]
        [XmlElement(typeof(ProductPackageSegmentFieldModel))]
        public object[] SerializedValue
        {
            get { return Value.Cast<object>().ToArray(); }
            set
            {
                // A missing array restores the default segments. Otherwise each element is cast to
                // the segment type and re-added through AddValue, so it is renumbered and
                // subscribed.
                if (value == null)
                {
                    Value = DefaultValue;
                    return;
                }

                _values.Clear();

                foreach (var segment in value.Cast<TSegmentField>())
                    AddValue(segment);

                Value = _values;
            }
        }


        private void OnSegmentChanged(IFieldConfigurationModel field)
        {
            OnValueChanged();
        }

        public int SegmentCount
        {
            get { return Value != null ? Value.Count() : 0; }
        }

        public override bool IsDefault
        {
            // Compares segment by segment with the stored default, using the segment type's
            // default equality; without a stored default the list is never default.
            get { return DefaultValue != null && Value.SequenceEqual(DefaultValue); }
        }

        protected void AddValue(TSegmentField value)
        {
            // Index is the 1-based position at insertion: with three segments, the next one gets
            // 4. Removal does not renumber the others.
            value.Index = _values.Count + 1;

            value.ChangedDelegate += OnSegmentChanged;
            _values.Add(value);
            NotifyValueChanged();
        }

        protected void RemoveValue(TSegmentField value)
        {
            value.ChangedDelegate -= OnSegmentChanged;
            _values.Remove(value);
            NotifyValueChanged();
        }


        protected void Clear()
        {
            _values.Clear();
            NotifyValueChanged();
        }

        public virtual void AddEmptySegment()
        {
            var segment = CreateEmptySegment();

            // The assertion runs only in debug builds; in other builds a null segment fails in
            // AddValue when its Index is set.
            Debug.Assert(segment != null);

            AddValue(segment);
        }

        public virtual void AddNewSegment()
        {
            // An empty list gets an empty segment; otherwise the new segment copies the last one
            // and is then reset.
            if (!Value.Any())
            {
                AddEmptySegment();
                return;
            }
            // The cast assumes Duplicate returns the segment type. For example, with segments 1
            // and 2, a reset copy of segment 2 is added as segment 3.
            var segment = Value.Last().Duplicate();
            segment.Reset();

            AddValue((TSegmentField)segment);
        }

        public virtual void RemoveLastSegment()
        {
            if (Value.Any())
                RemoveValue(Value.Last());
        }

        public override void OnDataQueryExecuted(IRuleResult ruleResult)
        {
            // A list still equal to its default is rebuilt as one fresh segment that receives the
            // result, while a changed list passes the result to every segment. Either way, the
            // default becomes a copy of the outcome.
            if (IsDefault)
            {
                Clear();
                AddEmptySegment();
                _values[0].OnDataQueryExecuted(ruleResult);
                DefaultValue = _values.Copy();
                Value = _values;
            }
            else
            {
                foreach (var segment in Value)
                {
                    segment.OnDataQueryExecuted(ruleResult);
                }

                DefaultValue = Value.Copy();
            }
        }

        public override void OnFilteredQueryExecuted(IRuleResult ruleResult)
        {
            foreach (var segment in Value)
            {
                segment.OnFilteredQueryExecuted(ruleResult);
            }
        }

        protected abstract TSegmentField CreateEmptySegment();

        public override void AllowProducts(IEnumerable<IProduct> products)
        {
            base.AllowProducts(products);
            AllowProductsForSegments(products);


            NotifyValueChanged();
        }

        protected virtual void AllowProductsForSegments(IEnumerable<IProduct> products)
        {
            // The products are materialized once so that a lazy sequence is not enumerated again
            // for each segment.
            var productList = products.ToList();


            foreach (var segment in Value)
            {
                segment.AllowProducts(productList);
            }
        }

        public void CopyTo(SegmentListFieldModelBase<TSegmentField> target)
        {
            base.CopyTo(target);
            // Duplicates are made before the target is cleared. They are then added through
            // AddValue, so they are numbered 1 to n and subscribed to the target, not to this
            // list.
            var values = Value.Select(segment => segment.Duplicate()).Cast<TSegmentField>().ToList();

            target.Clear();
            foreach (var segment in values)
                target.AddValue(segment);

            target.Value = target._values;
        }
    }
}
