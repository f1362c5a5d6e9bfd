/*
 * Pairs a shared property definition with one usage of it. Name, display name, unit, fallback,
 * type and translations are read through from the wrapped IProperty. The value and the
 * IncludedWhenRequired, IsCriteria, IsDisplayed and IsDefined flags belong to the usage. Only
 * Value and IncludedWhenRequired are serialized, as XML attributes.
 */
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;
using System.Xml.Serialization;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Product
{
    public class PropertyUsage : IPropertyUsage
    {
        private IProperty _property = null;

        public PropertyUsage(IProperty property)
        {
            System.Diagnostics.Debug.Assert(property != null);
            _property = property;
        }

        /// <summary>
        /// The source object itself becomes the backing property, so the pass-through getters read
        /// from it, while the value and the four flags are copied.
        /// </summary>
        public PropertyUsage(IPropertyUsage property)
            : this((IProperty)property)
        {
            Value = property.Value;
            IsCriteria = property.IsCriteria;
            IsDisplayed = property.IsDisplayed;
            IncludedWhenRequired = property.IncludedWhenRequired;
            IsDefined = property.IsDefined;
        }

        /// <summary>
        /// Leaves _property null, and every pass-through getter dereferences it, so a derived type
        /// built this way must supply those members itself or not read them.
        /// </summary>
        protected PropertyUsage()
        {
        }

        public IProperty Property { get { return _property; } }

        [XmlAttribute]
        public bool IncludedWhenRequired { get; set; }

        [XmlIgnore]
        public bool IsCriteria { get; set; }

        [XmlIgnore]
        public bool IsDisplayed { get; set; }

        [XmlIgnore]
        public bool IsDefined { get; set; }

        [XmlAttribute]
        public string Value { get; set; }

        /// <summary>
        /// Virtual so that Criteria can answer from its own stored name.
        /// </summary>
        [XmlIgnore]
        public virtual string Name { get { return _property.Name; } }

        [XmlIgnore]
        public string DisplayName { get { return _property.DisplayName; } }

        [XmlIgnore]
        public virtual string Unit { get { return _property.Unit; } }

        [XmlIgnore]
        public string FallbackValue { get { return _property.FallbackValue; } }

        [XmlIgnore]
        public string Type { get { return _property.Type; } }

        [XmlIgnore]
        public string Translation_EN { get { return _property.Translation_EN; } }

        [XmlIgnore]
        public string Translation_FR { get { return _property.Translation_FR; } }
    }
}
