using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;
using MELSALIO.Common.Interface.Product;
using System.Diagnostics.CodeAnalysis;

namespace MELSALIO.Common.Utilities
{
    /// <summary>
    /// Defines a class which contain dynamic properties.
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling",Justification ="Class conte")]
    public class DynamicPropertyList : IDynamicPropertyList
    {
        #region Fields
        /// <summary>
        /// Must stay non-null, since every lookup dereferences it.
        /// </summary>
        private List<IPropertyUsage> _propertyList;
        #endregion

        #region Lifecycle


        public DynamicPropertyList()
        {
            _propertyList = new List<IPropertyUsage>();
        }
        #endregion
        #region Properties
        /// <summary>
        /// List of all properties.
        /// </summary>
        [XmlIgnore]
        public List<IPropertyUsage> PropertyList
        {
            get { return _propertyList; }
            set { _propertyList = value; }
        }
        #endregion


        #region Members
        /// <summary>
        /// Return a dynamic property usage knowing the name.
        /// </summary>
        /// <param name="propertyName"></param>
        /// <returns></returns>
        [SuppressMessage("Microsoft.Maintainability",
            "CA1502:AvoidExcessiveComplexity",
            Justification = "Method does a lot of treatment."),
        SuppressMessage("Microsoft.Usage",
            "CA1806:DoNotIgnoreMethodResults",
            Justification = "No need; will always output data.")]
        public IPropertyUsage GetDynamicProperty(String propertyName)
        {
            // SingleOrDefault throws if two entries share the name. A missing name raises
            // ArgumentException rather than returning null.
            IPropertyUsage dynamicProperty = PropertyList.SingleOrDefault(item => item.Name == propertyName);
            if (dynamicProperty == null)
            {
                throw new ArgumentException(String.Format("Property '{0}' does not exist in object of type '{1}'", propertyName, GetType().Name), "propertyName");
            }
            return dynamicProperty;
        }

        ///<summary>
        /// Return the value of the dynamic property in a string representation. If it doesn't exist, return a null string.
        /// </summary>
        /// <param name="propertyName"></param>
        /// <returns></returns>
        public String GetPropertyValue(String propertyName)
        {
            String value;
            if (!TryGetPropertyValue(propertyName, out value))
            {
                return null;
            }
            return value;
        }

        ///<summary>
        /// Return the value of the dynamic property in a templated representation. If it doesn't exist or cannot be converted, return the default value of the type.
        /// </summary>
        /// <param name="propertyName"></param>
        /// <returns></returns>
        public TType GetPropertyValue<TType>(String propertyName)
        {
            // Only string, int and bool are converted. Any other TType, a missing property or an
            // unparsable value all give default(TType). So "abc" read as int returns 0, the same
            // as an absent property.
            String valueString = GetPropertyValue(propertyName);

            if (valueString == null)
            {
                return default(TType);
            }

            if (typeof(TType) == typeof(string))
            {
                // Going through dynamic lets the already-typed value be returned as TType, with
                // the conversion resolved at run time.
                return (dynamic)valueString;
            }
            if (typeof(TType) == typeof(int))
            {
                Int32 valueInt;
                if (Int32.TryParse(valueString, out valueInt))
                {
                    return (dynamic)valueInt;
                }
            }
            if (typeof(TType) == typeof(bool))
            {
                Boolean valueBoolean;
                if (Boolean.TryParse(valueString.ToLowerInvariant(), out valueBoolean))
                {
                    return (dynamic)valueBoolean;
                }
            }

            return default(TType);
        }

        /// <summary>
        /// Return the value of the dynamic property. If it doesn't exist, return false.
        /// </summary>
        /// <param name="propertyName"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public Boolean TryGetPropertyValue(String propertyName, out String value)
        {
            // FirstOrDefault, unlike GetDynamicProperty, tolerates duplicate names and takes the
            // first. When no entry matches, a public String property of this type with that name
            // is read by reflection instead.
            IPropertyUsage dynamicProperty = PropertyList.FirstOrDefault(item => item.Name == propertyName);
            if (dynamicProperty == null)
            {
                // Try to return a known property ?
                PropertyInfo propInfo = GetType().GetProperty(propertyName, typeof(String));
                if (propInfo == null)
                {
                    value = null;
                    return false;    
                }
                value = (String)propInfo.GetValue(this);
                return true;
            }

            value = dynamicProperty.Value;
            return true;
        }

        /// <summary>
        /// Verify and the dynamic property and return true if exist.
        /// </summary>
        /// <param name="propertyName"></param>
        /// <returns></returns>
        public Boolean HasProperty(String propertyName)
        {
            // Checks only the dynamic list. A name served by the reflection fallback in
            // TryGetPropertyValue reports false here.
            return PropertyList.Exists(property => property.Name == propertyName);
        }
        #endregion

        #region DisplayOrder
        /// <inheritDoc/>
        [XmlIgnore]
        public Int32 DisplayOrder { get; set; }
        #endregion
    }
}
