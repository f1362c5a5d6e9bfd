/*
 * Adds a typed value with a default to a configuration field. Writes to Value go through
 * CheckValue and raise a change notification only when accepted. The default is either set
 * directly or computed once from the field's FallbackValue text. Reset and ApplyDefaultValue both
 * write the default back through Value, and CopyTo copies default and value into another field.
 */
using System;
using System.Xml.Serialization;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Field;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Metamodel;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;

namespace MELSALIO.PSxBuilder.AppConverter.V2.AutoConfiguration.Field
{
    public abstract class FieldValue<TValue> : FieldModel
    {
        private TValue _defaultValue = default(TValue);
        protected TValue _value;

        private TValue _erroneousValue;

        /// <summary>
        /// Once this is set, GetDefaultValue returns the stored default and no longer reads
        /// FallbackValue.
        /// </summary>
        protected bool IsDefaultValueComputed = false;

        protected FieldValue(IFieldAssociation association)
            : base(association)
        {
        }

        protected FieldValue()
        {
        }

        [XmlIgnore]
        public virtual TValue Value
        {
            get { return _value; }

            set
            {
                // A rejected value is dropped silently: the old value stays and no notification is
                // raised.
                if (!CheckValue(value))
                    return;

                _value = value;
                NotifyValueChanged();
            }
        }

        [XmlIgnore]
        public virtual TValue ErroneousValue
        {
            get => _erroneousValue;
            set => _erroneousValue = value;
        }

        [XmlIgnore]
        public virtual TValue DefaultValue
        {
            get { return _defaultValue; }

            set
            {
                _defaultValue = value;
                IsDefaultValueComputed = true;
            }
        }

        [XmlIgnore]
        public override bool IsDefault
        {
            get { return false; }
        }

        protected virtual TValue GetDefaultValue()
        {
            if (IsDefaultValueComputed)
                return DefaultValue;

            var result = default(TValue);

            // A non-blank fallback is converted; for example, "true" becomes true for a bool
            // field. Text that cannot be converted makes Convert.ChangeType throw.
            if (!string.IsNullOrWhiteSpace(FallbackValue))
            {
                result = (TValue)Convert.ChangeType(FallbackValue, typeof(TValue));
            }

            IsDefaultValueComputed = true;
            return result;
        }

        public override void ApplyDefaultValue()
        {
            _defaultValue = GetDefaultValue();
            Value = _defaultValue;
        }

        public virtual bool CheckValue(TValue value)
        {
            return true;
        }

        public virtual void CopyTo(IFieldValue<TValue> target)
        {
            base.CopyTo(target);
            target.DefaultValue = DefaultValue.Copy();
            target.Value = Value.Copy();
        }

        public override void Reset()
        {
            // Assigning through the setter means that a default CheckValue rejects leaves the
            // current value in place.
            Value = DefaultValue;
            base.Reset();
        }
    }
}
