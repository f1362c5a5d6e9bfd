#region AutoConfigurationModels

using System;
using System.ComponentModel;
using System.Xml;
using System.Xml.Serialization;

using MELSALIO.PSxBuilder.AppConverter.V1.Interface.AutoConfiguration.Field;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.AutoConfiguration.MetaModel;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product.Module;

namespace MELSALIO.PSxBuilder.AppConverter.V1.AutoConfiguration.Field
{
    /// <summary>
    /// Base class for all managed fields, responsible of 
    /// Generic parameter + Implicit conversion
    /// </summary>
    public abstract class GenericFieldDataModelBase<BaseValueType_> : FieldDataModelBase, IField<BaseValueType_>
    {
        protected abstract BaseValueType_ GetTypedValue();
        protected abstract void SetTypedValue(BaseValueType_ value);

        protected GenericFieldDataModelBase()
        {
        }

        [System.Xml.Serialization.XmlIgnore]
        public virtual BaseValueType_ DefaultValue
        {
            // default(T), e.g. false for bool, 0 for int, or null for reference types, unless a
            // subclass overrides it.
            get { return default(BaseValueType_); }
        }

        /// <summary>
        /// Access to the value
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public BaseValueType_ Value
        {
            get { return GetTypedValue(); }
            set { SetTypedValue(value); }
        }

        #region Final IField methods implementation
        /// <summary>
        /// Returns the value type of the field
        /// </summary>
        public sealed override Type GetValueType()
        {
            return typeof(BaseValueType_);
        }

        public sealed override object GetValue()
        {
            return GetTypedValue();
        }

        public sealed override void SetValue(object value)
        {
            // A direct cast: a null value throws for value types, and a value of the wrong type
            // throws InvalidCastException.
            SetTypedValue((BaseValueType_)value);
        }

        public sealed override void ResetValue()
        {
            // Resetting writes DefaultValue through the same setter used for normal assignment.
            SetTypedValue(DefaultValue);
        }
        #endregion

        public override object Clone()
        {
            // Returns a shallow copy of this field, so changes to the clone's own members do not
            // change this field.
            return MemberwiseClone();
        }
    }
}
#endregion
