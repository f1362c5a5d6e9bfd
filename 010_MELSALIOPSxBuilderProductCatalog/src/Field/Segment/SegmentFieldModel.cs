/*
 * Provides shared segment behaviour for a list of package fields of one package type. A live
 * package list object receives every value, list and product access, every query result and every
 * add, remove or clear call, with a change notification after each mutation. An optional string
 * selection field holds the module kind. Copying gives the target a duplicated package list and
 * module field, while derived types supply the concrete list and the creation of empty package
 * fields.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using MELSALIO.Common.Interface.Product;
using MELSALIO.PSxBuilder.Interface.AutoConfiguration.Field;
using MELSALIO.PSxBuilder.Interface.Catalog;
using MELSALIO.PSxBuilder.Interface.Product;
using MELSALIO.PSxBuilder.ProductCatalog.PlantConfiguration;
using MELSALIO.PSxBuilder.Utilities;

namespace MELSALIO.PSxBuilder.ProductCatalog.Field.Segment
{
    public abstract class SegmentFieldModel<TPackage> : FieldValue<IPackageListField<TPackage>>, ISegmentField<TPackage> where TPackage : IProductPackage
    {
        private IStringSelectionField _ioModuleTypeSelectionField;
        /// <summary>
        /// The list from this initializer is replaced by a copy of _defaultValue in each
        /// constructor, so _value starts as a separate object from the template.
        /// </summary>
        private IPackageListField<TPackage> _value = new PackageListFieldModel<TPackage>();
        private readonly IPackageListField<TPackage> _defaultValue = new PackageListFieldModel<TPackage>();

        /// <summary>
        /// This constructor creates no module-kind selection field, so ModuleKind reads as an empty
        /// string and writes to it are ignored until IoModuleTypeSelectionField is set.
        /// </summary>
        public SegmentFieldModel(IFieldAssociation association) : base(association)
        {
            _value = _defaultValue.Copy();
        }

        protected SegmentFieldModel()
        {
            IoModuleTypeSelectionField = new StringSelectionFieldModel();
            _value = _defaultValue.Copy();
        }

        [XmlIgnore]
        public IPackageListField<TPackage> PackageListField
        {
            get { return _value; }

            set { _value = value; }
        }

        /// <summary>
        ///     Returns the collect of value for source package field
        /// </summary>
        [XmlIgnore]
        public IEnumerable<IPackageField<TPackage>> Value
        {
            get { return _value.Value; }
            set { _value.Value = value; }
        }

        [XmlIgnore]
        public IEnumerable<IPackageField<TPackage>> DefaultValue
        {
            get { return _value.DefaultValue; }
            set { _value.DefaultValue = value; }
        }

        /// <summary>
        ///     Returns the collect of available products
        /// </summary>
        [XmlIgnore]
        public IEnumerable<IPackageField<TPackage>> AvailableList
        {
            get { return _value.AvailableList; }
            set { _value.AvailableList = value; }
        }

        [XmlIgnore]
        public IEnumerable<IPackageField<TPackage>> FilteredList
        {
            get { return _value.FilteredList; }
            set { _value.FilteredList = value; }
        }

        [XmlAttribute]
        public int Index { get; set; }

        [XmlAttribute]
        public string ModuleKind
        {
            get { return IoModuleTypeSelectionField == null ? string.Empty : IoModuleTypeSelectionField.Value; }
            set
            {
                if (IoModuleTypeSelectionField != null)
                {
                    IoModuleTypeSelectionField.Value = value;
                }
            }
        }
        [XmlIgnore]
        public IStringSelectionField IoModuleTypeSelectionField
        {
            get { return _ioModuleTypeSelectionField; }
            set
            {
                string preservedValue = string.Empty;
                // Example: if the old field holds "A" and the new one holds "B", the new field
                // ends up with "A". When the old value is empty or there is no old field, the new
                // field keeps its own value.
                if (IoModuleTypeSelectionField != null && !string.IsNullOrEmpty(IoModuleTypeSelectionField.Value))
                {
                    preservedValue = IoModuleTypeSelectionField.Value;
                }

                this._ioModuleTypeSelectionField = value;

                if (!string.IsNullOrEmpty(preservedValue))
                {
                    this._ioModuleTypeSelectionField.Value = preservedValue;
                }
            }
        }

        [XmlIgnore]
        public IEnumerable<IProduct> AvailableProducts
        {
            get { return _value.AvailableProducts; }
            set { _value.AvailableProducts = value; }
        }

        /// <summary>
        /// Exposes the package list to XML serialization as an element; on read, the setter casts
        /// the created object, which throws if it is not a package list of this package type.
        /// </summary>
        [XmlElement(typeof(ChannelPackageListFieldModel))]
        [XmlElement]
        [XmlElement(typeof(ProductPackageListFieldModel))]
        public object SerializedValue
        {
            get { return _value; }
            set { _value = (IPackageListField<TPackage>) value; }
        }

        public override void OnDataQueryExecuted(IRuleResult ruleResult)
        {
            base.OnDataQueryExecuted(ruleResult);
            _value.OnDataQueryExecuted(ruleResult);
        }

        public override void OnFilteredQueryExecuted(IRuleResult ruleResult)
        {
            // Unlike the data-query handler, this does not call the base handler; only the package
            // list processes filtered results.
            _value.OnFilteredQueryExecuted(ruleResult);
        }

        public void AddValue(IPackageField<TPackage> value)
        {
            _value.AddValue(value);
            NotifyValueChanged();
        }

        public void RemoveValue(IPackageField<TPackage> value)
        {
            _value.RemoveValue(value);
            NotifyValueChanged();
        }

        public void Clear()
        {
            _value.Clear();
            NotifyValueChanged();
        }

        /// <summary>
        /// The package list itself is not reset here; derived types that need it reset do so
        /// themselves.
        /// </summary>
        public override void Reset()
        {
            base.Reset();

            if (_ioModuleTypeSelectionField != null)
            {
                _ioModuleTypeSelectionField.Reset();
            }
        }

        /// <summary>
        /// Returns null by default; the channel and product segments override it to wrap a product
        /// in their package type.
        /// </summary>
        protected virtual IPackageField<TPackage> CreateEmptyPackageField(IProduct product)
        {
            return null;
        }

        protected void CopyTo(PackageListFieldModel<TPackage> target)
        {
            base.CopyTo(target);
            // The target always gets a fresh list, left empty when Value is null and otherwise
            // filled with a Duplicate of each package field, so no package field object is shared.
            target.Value = new List<IPackageField<TPackage>>();

            if (Value == null)
            {
                return;
            }

            foreach (IPackageField<TPackage> packageField in Value)
            {
                target.AddValue((IPackageField<TPackage>) packageField.Duplicate());
            }
        }
        public override void CopyTo(IFieldValue<IPackageListField<TPackage>> target)
        {
            base.CopyTo(target);
            ISegmentField<TPackage> segmentTarget = (ISegmentField<TPackage>) target;
            segmentTarget.Index = Index;
            // The package list is duplicated rather than shared. The module field goes through the
            // property setter, so a SegmentFieldModel target whose module field already holds a
            // non-empty value keeps that value on the duplicated field. When there is no source
            // module field, the target keeps its own.
            segmentTarget.PackageListField = (IPackageListField<TPackage>)PackageListField.Duplicate();
            if (_ioModuleTypeSelectionField != null)
            {
                segmentTarget.IoModuleTypeSelectionField = (IStringSelectionField)_ioModuleTypeSelectionField.Duplicate();
            }
        }

        public bool Equals(ISegmentField<TPackage> other)
        {
            try
            {
                // Compares the two Value collections by reference; an exception while reading
                // other.Value gives false.
                return other != null && Value == other.Value;
            }
            catch
            {
                return false;
            }
        }
    }
}
