/*
 * Models one segment whose data lives entirely in a held package list. Value, DefaultValue,
 * AvailableList, FilteredList and AvailableProducts pass straight through to that list, so
 * replacing PackageListField or SerializedValue swaps the whole store. Alongside the list, the
 * segment keeps a 1-based Index and an optional string selection field holding the module kind.
 * Edits change the list first and then raise the segment's own change, and CopyTo gives the target
 * duplicates of the list and the selection field.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Field;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Metamodel;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;
using MELSALIO.PSxBuilder.AppConverter.V2.Product;

namespace MELSALIO.PSxBuilder.AppConverter.V2.AutoConfiguration.Field
{
    public abstract class SegmentFieldModel<TPackage> : FieldValue<IPackageListField<TPackage>>, ISegmentField<TPackage>
        where TPackage : IProductPackage
    {
        private int _index;
        private IStringSelectionField _ioModuleTypeSelectionField;

        /// <summary>
        /// An empty list used only as the source of the copies that each constructor installs as
        /// the live package list.
        /// </summary>
        private readonly IPackageListField<TPackage> _defaultValue = new PackageListFieldModel<TPackage>();

        private IPackageListField<TPackage> _packageList = new PackageListFieldModel<TPackage>();

        public SegmentFieldModel(IFieldAssociation association)
            : base(association)
        {
            _packageList = _defaultValue.Copy();
        }




        /// <summary>
        /// Only this constructor creates a module-type selection field. A segment built with an
        /// association starts without one, so ModuleKind reads as empty and ignores writes until
        /// one is assigned.
        /// </summary>
        protected SegmentFieldModel()
        {
            IoModuleTypeSelectionField = new StringSelectionFieldModel();
            _packageList = _defaultValue.Copy();
        }

        [XmlIgnore]
        public IPackageListField<TPackage> PackageListField
        {
            get { return _packageList; }

            set { _packageList = value; }
        }

        /// <summary>
        /// These members hide the base's Value and DefaultValue with package-field sequences. Code
        /// typed as FieldValue, such as the base Reset and CopyTo, still uses the base's separate
        /// value and never touches the package list.
        /// </summary>
        [XmlIgnore]
        public IEnumerable<IPackageField<TPackage>> Value
        {
            get { return _packageList.Value; }
            set { _packageList.Value = value; }
        }

        [XmlIgnore]
        public IEnumerable<IPackageField<TPackage>> DefaultValue
        {
            get { return _packageList.DefaultValue; }
            set { _packageList.DefaultValue = value; }
        }

        [XmlIgnore]
        public IEnumerable<IPackageField<TPackage>> AvailableList
        {
            get { return _packageList.AvailableList; }
            set { _packageList.AvailableList = value; }
        }

        [XmlIgnore]
        public IEnumerable<IPackageField<TPackage>> FilteredList
        {
            get { return _packageList.FilteredList; }
            set { _packageList.FilteredList = value; }
        }

        [XmlAttribute]
        public int Index
        {
            get => _index;
            set => _index = value;
        }

        [XmlAttribute]
        public string ModuleKind
        {
            get { return IoModuleTypeSelectionField != null ? IoModuleTypeSelectionField.Value : string.Empty; }
            set
            {
                if (IoModuleTypeSelectionField != null)
                    IoModuleTypeSelectionField.Value = value;
            }
        }

        [XmlIgnore]
        public IStringSelectionField IoModuleTypeSelectionField
        {
            get { return _ioModuleTypeSelectionField; }
            set
            {
                // A non-empty module kind carries over to the new field: if the old field held
                // "A", the new field's Value becomes "A". An empty old kind leaves the new field
                // as it was.
                var moduleKind = string.Empty;

                if (IoModuleTypeSelectionField != null && !string.IsNullOrEmpty(IoModuleTypeSelectionField.Value))
                {
                    moduleKind = IoModuleTypeSelectionField.Value;
                }

                _ioModuleTypeSelectionField = value;

                if (!string.IsNullOrEmpty(moduleKind))
                    _ioModuleTypeSelectionField.Value = moduleKind;
            }
        }


        [XmlIgnore]
        public IEnumerable<IProduct> AvailableProducts
        {
            get { return _packageList.AvailableProducts; }
            set { _packageList.AvailableProducts = value; }
        }

        /// <summary>
        /// XmlSerializer reads and writes the package list through this object-typed property,
        /// accepting the listed list types. On read, the object is cast and replaces the live list.
        /// </summary>
        [XmlElement(typeof(ProductPackageListFieldModel))]
        [XmlElement(typeof(ChannelPackageListFieldModel))]
        [XmlElement]
        public object SerializedValue
        {
            get { return _packageList; }
            set { _packageList = (IPackageListField<TPackage>)value; }
        }

        public override void OnDataQueryExecuted(IRuleResult ruleResult)
        {
            _packageList.OnDataQueryExecuted(ruleResult);
        }

        public override void OnFilteredQueryExecuted(IRuleResult ruleResult)
        {
            _packageList.OnFilteredQueryExecuted(ruleResult);
        }

        public void AddValue(IPackageField<TPackage> value)
        {
            // The list is edited first, then the segment raises its change, which an owning
            // segment list relays through the handler it subscribed in AddValue.
            _packageList.AddValue(value);
            NotifyValueChanged();
        }

        public void RemoveValue(IPackageField<TPackage> value)
        {
            _packageList.RemoveValue(value);
            NotifyValueChanged();
        }

        public void Clear()
        {
            _packageList.Clear();
            NotifyValueChanged();
        }

        public override void Reset()
        {
            base.Reset();
	        // Besides the base reset, only the module-type field is reset, and only when one
	        // exists; the package list is left to subclasses.
	        if (_ioModuleTypeSelectionField != null) _ioModuleTypeSelectionField.Reset();
        }

        protected virtual IPackageField<TPackage> CreateEmptyPackageField(IProduct product)
        {
			return null;
        }

        /// <summary>
        /// Replaces the target's value with an empty list before copying, so a segment with a null
        /// Value yields an empty target; otherwise the target receives a duplicate of each package
        /// field.
        /// </summary>
        protected void CopyTo(PackageListFieldModel<TPackage> target)
        {
            base.CopyTo(target);

            target.Value = new List<IPackageField<TPackage>>();

            if (Value == null)
                return;

            foreach (var field in Value)
                target.AddValue((IPackageField<TPackage>)field.Duplicate());
        }

        public override void CopyTo(IFieldValue<IPackageListField<TPackage>> target)
        {
            base.CopyTo(target);

            var other = (ISegmentField<TPackage>)target;

            other.Index = Index;

            // The target gets its own duplicated list rather than sharing this one; the as-cast
            // yields null if the duplicate is not a PackageListFieldModel of the same package
            // type.
            other.PackageListField = PackageListField.Duplicate() as PackageListFieldModel<TPackage>;

            if (_ioModuleTypeSelectionField != null)
                other.IoModuleTypeSelectionField = _ioModuleTypeSelectionField.Duplicate() as IStringSelectionField;
        }

        public bool Equals(ISegmentField<TPackage> other)
        {
	        try
	        {
		        // The package sequences are compared by reference, so segments holding equal but
		        // separate lists are unequal, and any exception counts as unequal.
		        return other != null && Value == other.Value;
	        }
	        catch
	        {
		        return false;
	        }
        }
    }
}
