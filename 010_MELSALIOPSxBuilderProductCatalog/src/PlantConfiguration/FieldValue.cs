using System;
using System.Collections.Generic;
using MELSALIO.Common.Utilities;
using MELSALIO.PSxBuilder.Interface.AutoConfiguration.Field;
using MELSALIO.PSxBuilder.Interface.Catalog;

namespace MELSALIO.PSxBuilder.ProductCatalog.PlantConfiguration
{
    public abstract class FieldValue<TValue> : FieldModel
    {
        private TValue _defaultValue = default(TValue);

        #region Members
        /// <summary>
        /// The value
        /// </summary>
        protected TValue CurrentValue;

        /// <summary>
        /// Has the default value being computed ?
        /// </summary>
        protected bool IsDefaultValueComputed = false;

        private IEnumerable<TValue> _availableList;
        private IEnumerable<TValue> _filteredList;

        #endregion Members

        #region Constructors

        /// <summary>
        ///     Default constructor
        /// </summary>
        /// <param name="association">The field catalog association</param>
        protected FieldValue(IFieldAssociation association)
            : base(association)
        {
        }

        /// <summary>
        /// The empty constructor used to have an IDynamic property constructor working.
        /// </summary>
        // ReSharper disable once EmptyConstructor
        protected FieldValue()
        {
            //Empty constructor for serialization purpose
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        ///     Gets or sets the current value
        /// </summary>
        /// <returns></returns>
        [System.Xml.Serialization.XmlIgnore]
        public virtual TValue Value
        {
            get { return CurrentValue; }
            set
            {
                // A value that CheckValue rejects is silently ignored, with no notification and no
                // error.
                if (!CheckValue(value)) return;
                CurrentValue = value;
                NotifyValueChanged();
            }
        }

        /// <summary>
        /// Gets or sets the erroneous value or null when value is OK
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public virtual TValue ErroneousValue { get; set; }

        /// <summary>
        /// Gets or sets the default value
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public virtual TValue DefaultValue { get {
            return _defaultValue;
        }
            set
        {
            _defaultValue = value;
            IsDefaultValueComputed = true;
        } }

        /// <summary>
        /// Determines whether the current value is set to the default one
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public override bool IsDefault => false;

        #endregion Properties
        /// <summary>
        ///     Provides a way to get the actual value of the current field, based on its fallback value or the metamodel fallback if
        ///     not
        /// </summary>
        protected virtual TValue GetDefaultValue()
        {
            // Once any default has been stored or computed, the fallback value is not read again
            // until the flag is reset.
            if (IsDefaultValueComputed)
            {
                return DefaultValue;
            }

            var value = default(TValue);

            if (!String.IsNullOrWhiteSpace(FallbackValue))
            {
                // Convert.ChangeType works only for IConvertible target types and throws
                // FormatException or InvalidCastException on text that does not parse.
                value = (TValue)Convert.ChangeType(FallbackValue, typeof(TValue));
            }

            IsDefaultValueComputed = true;

            return value;
        }

        /// <summary>
        /// Applies the default value.
        /// </summary>
        public override void ApplyDefaultValue()
        {
            _defaultValue = GetDefaultValue();

            // Assigning through Value runs CheckValue, so a rejected default is stored as the
            // default but does not become the current value.
            Value = _defaultValue;
        }

        /// <summary>
        ///     Verifies if the value is allowed by the field, depending on the view restrictions (eg: gearingList isn't null for
        ///     FieldGearingList)
        /// </summary>
        /// <param name="value">Value to verify</param>
        public virtual bool CheckValue(TValue value)
        {
            return true;
        }

        /// <summary>
        /// Initializes the specified field using the current field.
        /// </summary>
        /// <param name="target">The field to initialize with the current field information. (Association must be the sames as current).</param>
        public virtual void CopyTo(IFieldValue<TValue> target)
        {
            // Default and value are copied before the base state, so the target's value
            // notification fires before its visibility and allowed products are updated.
            target.DefaultValue = DefaultValue.Copy();
            target.Value = Value.Copy();
            base.CopyTo(target);
        }

        /// <summary>
        /// Resets the field to default values and notifies the value change
        /// </summary>
        public override void Reset()
        {
            // This uses the stored default as it stands and does not compute a fallback; before
            // ApplyDefaultValue it is default(TValue).
            Value = DefaultValue;
            base.Reset();
        }
    }
}
