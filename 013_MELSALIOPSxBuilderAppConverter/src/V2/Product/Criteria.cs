/*
 * Represents one selectable criterion value, extending a property usage with selection and
 * implicit flags, a display text and its own translations. A criterion is built by copying an
 * existing criterion or usage, which keeps the backing property, or from a bare name and value,
 * which leaves the backing property unset.
 */
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;
using System.Xml.Serialization;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Product
{
    public class Criteria : PropertyUsage, ICriteria
    {
        private string _name = null;
        private string _displayName = null;

        public Criteria(ICriteria criteria)
            : base(criteria)
        {
            // Beyond the base usage fields only IsImplicit is copied; IsSelected, an explicit
            // display name and translations start unset.
            IsImplicit = criteria.IsImplicit;
        }

        public Criteria(IPropertyUsage property)
            : base(property)
        {
        }

        [XmlAttribute]
        public bool IsSelected { get; set; }

        private Criteria()
        {

        }

        /// <summary>
        /// No backing property is set, so Name is served from _name, and members that read through
        /// to the property, such as Unit or Type, have nothing to read.
        /// </summary>
        public Criteria(string name, string value)
        {
            _name = name;
            Value = value;
        }

        [XmlAttribute]
        public bool IsImplicit { get; set; }

        /// <summary>
        /// Serialized as an attribute, so when no display name was set the computed text is
        /// written, and reading it back stores it as an explicit display name.
        /// </summary>
        [XmlAttribute]
        public string DisplayName
        {
            get
            {
                // Without an explicit display name the text is the value followed by the unit,
                // e.g. Value "5" and Unit "kg" gives "5 kg"; name-value criteria have no unit and show the value alone.
                if (_displayName == null)
                {
                    return _name != null ? Value : Value + " " + Unit;
                }
                else
                    return _displayName;
            }
            set
            {
                _displayName = value;
            }
        }

        public override string ToString()
        {
            return DisplayName;
        }

        [XmlIgnore]
        public override string Name
        {
            get
            {
                return _name ?? base.Name;
            }
        }


        /// <summary>
        /// These settable translations are separate from the read-only ones on PropertyUsage that
        /// read through to the property; which one is used depends on the reference's static type.
        /// </summary>
        [XmlIgnore]
        public string Translation_EN { get; set; }

        [XmlIgnore]
        public string Translation_FR { get; set; }
    }
}
