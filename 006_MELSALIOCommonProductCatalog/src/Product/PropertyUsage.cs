using System.Xml.Serialization;
using MELSALIO.Common.Interface.Product;

namespace MELSALIO.Common.ProductCatalog.Product
{
    /// <summary>
    /// Wraps a shared IProperty: name, unit, type and translations are read through to it, while
    /// value and flags belong to this usage.
    /// </summary>
    public class PropertyUsage : IPropertyUsage, IProperty
    {
        #region Fields

        private IProperty _property;

        #endregion Fields

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="property">Property base element</param>
        public PropertyUsage( IProperty property )
        {
            // Every read-through member dereferences this field, so a null property makes them
            // throw.
            _property = property;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="property">Property base element</param>
        public PropertyUsage( IPropertyUsage property )
            : this( property as IProperty )
        {
            // Copies the per-usage state, so the new usage points at the same underlying property
            // but can change its flags and value on its own.
            Value = property.Value;
            IsCriteria = property.IsCriteria;
            IsDisplayed = property.IsDisplayed;
            IncludedWhenRequired = property.IncludedWhenRequired;
            IsDefined = property.IsDefined;
        }

        /// <summary>
        /// Leaves the wrapped property unset; meant for the serializer or a subclass that overrides
        /// Name and Unit.
        /// </summary>
        protected PropertyUsage()
        {
        }

        #endregion Constructor

        #region Major Methods

        public IProperty Property { get { return _property; } }

        /// <summary>
        /// A new usage of the same property, with this usage's value and flags.
        /// </summary>
        public IPropertyUsage Copy()
        {
            return new PropertyUsage(this);
        }

        #endregion Major Methods

        #region Minor Methods

        /// <summary>
        /// Only IncludedWhenRequired and Value are written as XML attributes; the other flags are
        /// not serialized and come back false after reading.
        /// </summary>
        [XmlIgnore]
        public bool IsCriteria { get; set; }

        [XmlIgnore]
        public bool IsDisplayed { get; set; }

        [XmlAttribute]
        public bool IncludedWhenRequired { get; set; }

        [XmlIgnore]
        public bool IsDefined { get; set; }

        [XmlAttribute]
        public string Value { get; set; }

        /// <summary>
        /// Gets Name of this property.
        /// </summary>
        [XmlIgnore]
        public virtual string Name { get { return _property.Name; } }

        /// <summary>
        /// Gets DisplayName of this property depending on current culture.
        /// </summary>
        [XmlIgnore]
        public string DisplayName { get { return _property.DisplayName; } }

        /// <summary>
        /// Gets Unit of this property.
        /// </summary>
        [XmlIgnore]
        public virtual string Unit { get { return _property.Unit; } }

        /// <summary>
        /// Gets Fallback value of this property.
        /// </summary>
        [XmlIgnore]
        public string FallbackValue { get { return _property.FallbackValue; } }

        /// <summary>
        /// Gets Type of this property.
        /// </summary>
        [XmlIgnore]
        public string Type { get { return _property.Type; } }

        /// <summary>
        /// Gets English Translation of DisplayName.
        /// </summary>
        [XmlIgnore]
        public string Translation_EN { get { return _property.Translation_EN; } }

        /// <summary>
        /// Gets French Translation of DisplayName.
        /// </summary>
        [XmlIgnore]
        public string Translation_FR { get { return _property.Translation_FR; } }

        #endregion Minor Methods
    }
}
