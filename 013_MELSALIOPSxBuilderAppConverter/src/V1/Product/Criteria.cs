using System;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product;

namespace MELSALIO.PSxBuilder.AppConverter.V1.Product
{
    /// <summary>
    /// Criteria defined for a given category
    /// </summary>
    public class Criteria : ScopedObjectBase, ICriteria
    {
        /// <summary>
        /// Category here is the property category a criteria refers to, not a Category object.
        /// </summary>
        string _category;
        string _value;
        /// <summary>
        /// The Property category define by criteria for the current category
        /// </summary>
        public string Category
        {
            get
            {
                return _category;
            }
            set
            {
                _category = value;
            }
        }

        /// <summary>
        /// A property is selected base on the category property
        /// </summary>
        public bool IsSelected { get; set; }       

        /// <summary>
        /// The value of the property
        /// </summary>
        public string Value
        {
            get { return _value; }
            set { _value = value; }
        }
        /// <summary>
        /// Unite and Unit are separate properties; the constructor copies both from the property,
        /// and only Unite is used by ToString.
        /// </summary>
        string _unite;
        /// <summary>
        /// The Unit of the property
        /// </summary>
        public string Unite
        {
            get { return _unite; }
            set { _unite = value; }
        }

        /// <summary>
        /// A criteria is define into psx and the Using engine decide what are the values of the criteria,
        /// meaning what are the available category for the sub category.
        /// Sub Category value can be undefined if there is an AND operation
        /// </summary>
        /// <example>Supported Reference must be defined to have a range of value in sub category</example>
        /// <example>Voltage can be undefined, meaning it take several value (not only 1)</example>
        public bool IsDefined { get; set; }

        /// <summary>
        /// Use the powersuite value if a required property is included
        /// (For example, communication: 'embedded communication' required Yes/No)
        /// </summary>
        public bool IncludedWhenRequired { get; set; }

        /// <summary>
        /// Mean the category contains information and the child element is dependent on them and ads a reference number to the full reference number
        /// </summary>
        public bool IsCriteria { get; set; }

        /// <summary>
        /// Is mandatory?
        /// </summary>
        public bool IsImplicit { get; set; }

        /// <summary>
        /// Display name define in xml
        /// </summary>
        public string DisplayName { get; set; }
        public string Name { get; set; }

        /// <summary>
        /// Fallback value
        /// </summary>
        public string FallbackValue
        {
            get;set;
        }
        public string Unit { get; set; }

        public String Type { get; set; }

        public Criteria() { }
        /// <summary>
        /// Copies each descriptive field from a property; IsSelected is not copied and starts as
        /// false. A null property throws.
        /// </summary>
        public Criteria(IProperty property)
        {
            Unit = property.Unit;
            Name = property.Name;
            this.Category = property.Category;
            DisplayName = property.DisplayName;
            FallbackValue = property.FallbackValue;
            IsCriteria = property.IsCriteria;
            IsDefined = property.IsDefined;
            IncludedWhenRequired = property.IncludedWhenRequired;
            IsImplicit = property.IsImplicit;
            Type = property.Type;
            Unite = property.Unite;
            Value = property.Value;
        }

        /// <summary>
        /// Renders the value with its unit, e.g. Value "24" and Unite "V" give "24 V"; with no unit
        /// just the value, which may itself be null.
        /// </summary>
        public override string ToString()
        {
            if (string.IsNullOrEmpty(Unite))
                return Value;
            else
                return Value + " " + Unite;
        }
    }
}
