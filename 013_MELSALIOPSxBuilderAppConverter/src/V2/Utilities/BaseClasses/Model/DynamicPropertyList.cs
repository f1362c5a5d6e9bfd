/*
 * Holds a named list of property entries and reads values from it, falling back to the object's
 * own public string properties via reflection. TryGetPropertyValue is the core lookup; both
 * GetPropertyValue overloads build on it, and the generic one parses string, int or bool.
 * GetDynamicProperty and HasProperty look only at the list.
 */
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Utilities.BaseClasses.Model
{
    /// <summary>
    /// Dynamic list of properties
    /// </summary>
    public class DynamicPropertyList : IDynamicPropertyList
    {
        #region private fields

        private int _displayOrder;

        private List<IPropertyUsage> _propertyList;

        #endregion private fields

        #region constructor

        public DynamicPropertyList()
        {
            // Starts with an empty list so lookups work at once; the setter can still replace it,
            // null included.
            PropertyList = new List<IPropertyUsage>();
        }

        #endregion constructor

        #region public properties

        [XmlIgnore]
        public List<IPropertyUsage> PropertyList
        {
            get { return _propertyList; }
            set { _propertyList = value; }
        }

        #endregion public properties

        #region public methods

        /// <summary>
        /// Throws ArgumentException when the name is absent. SingleOrDefault also throws
        /// InvalidOperationException if two entries share the name.
        /// </summary>
        public IPropertyUsage GetDynamicProperty(string propertyName)
        {
            IPropertyUsage property = PropertyList.SingleOrDefault(item => item.Name == propertyName);
            if (property == null)
                throw new ArgumentException(string.Format("Property '{0}' does not exist in object of type '{1}'", propertyName, this.GetType().Name), "propertyName");

            return property;
        }

        /// <summary>
        /// return the string value of the dynamic property or the reflection property
        /// </summary>
        /// <param name="propertyName">name of the property to get the value</param>
        /// <returns>string value or null</returns>
        public string GetPropertyValue(string propertyName)
        {
            string value = null;
            if (!TryGetPropertyValue(propertyName, out value))
                return null;

            return value;
        }

        /// <summary>
        /// returns the object corresponding to the type : string, int, bool
        /// </summary>
        /// <typeparam name="TType">type of the property to get</typeparam>
        /// <param name="propertyName">name of the property to get the value</param>
        /// <returns>TType or null</returns>
        public TType GetPropertyValue<TType>(string propertyName)
        {
            // Unknown names, unparsable text and unsupported types all give default. For example,
            // "abc" requested as int returns 0.
            string value = GetPropertyValue(propertyName);
            if (value == null)
                return default(TType);

            // The dynamic cast lets a concrete string, int or bool be returned as the generic
            // TType.
            if (typeof(TType) == typeof(string))
                return (TType)(dynamic)value;

            if (typeof(TType) == typeof(int))
            {
                int result = 0;
                if (int.TryParse(value, out result))
                    return (TType)(dynamic)result;
            }

            if (typeof(TType) == typeof(bool))
            {
                bool result = false;
                if (bool.TryParse(value.ToLowerInvariant(), out result))
                    return (TType)(dynamic)result;
            }

            return default(TType);
        }

        public bool TryGetPropertyValue(string propertyName, out string value)
        {
            // Unlike GetDynamicProperty, duplicate names are tolerated here and the first entry
            // wins.
            IPropertyUsage property = PropertyList.FirstOrDefault(item => item.Name == propertyName);
            if (property == null)
            {
                // look for the reflection property
                var info = GetType().GetProperty(propertyName, typeof(string));
                if (info == null)
                {
                    value = null;
                    return false;
                }
                else
                    value = (string)info.GetValue(this);

                return true;
            }
            else
            {
                value = property.Value;
                return true;
            }
        }

        /// <summary>
        /// Checks only the dynamic list; reflection properties found by TryGetPropertyValue are not
        /// counted.
        /// </summary>
        public bool HasProperty(string propertyName)
        {
            return PropertyList.Exists(property => property.Name == propertyName);
        }

        public int DisplayOrder
        {
            get
            {
                return _displayOrder;
            }
            set
            {
                _displayOrder = value;
            }
        }

        #endregion public methods
    }
}
