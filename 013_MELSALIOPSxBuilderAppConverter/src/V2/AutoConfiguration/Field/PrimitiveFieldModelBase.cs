using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Field;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Metamodel;

namespace MELSALIO.PSxBuilder.AppConverter.V2.AutoConfiguration.Field
{
    /// <summary>
    /// Base for scalar fields serialized as an XML attribute named Value.
    /// </summary>
    public abstract class PrimitiveFieldModelBase<TValue> : FieldValue<TValue>
    {
        protected PrimitiveFieldModelBase(IFieldAssociation association)
            : base(association)
        {
        }

        protected PrimitiveFieldModelBase()
        {
        }

        /// <summary>
        /// Both accessors are overridden: a property that overrides only its getter is read-only to the
        /// XmlSerializer, which then writes no "Value" and reads none back.
        /// </summary>
        [XmlAttribute("Value")]
        public override TValue Value
        {
            get { return base.Value; }
            set { base.Value = value; }
        }

        public override bool CheckValue(TValue value)
        {
            // Null is always accepted without checking.
            if (value == null)
                return true;

            // A field with no Association rejects every non-null value; otherwise the value's text
            // must match the metamodel expression when one exists.
            return Association != null && (Association.MetaModel.Expression == null || Association.MetaModel.Expression.IsMatch(value.ToString()));
        }

        public override void CopyTo(IFieldValue<TValue> target)
        {
            base.CopyTo(target);
            // The value is assigned directly after the base copy, so it goes through the target's
            // CheckValue a second time.
            target.Value = Value;
        }
    }
}
