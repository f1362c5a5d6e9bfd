using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product;

namespace MELSALIO.PSxBuilder.AppConverter.V1.Product
{
    /// <summary>
    /// The base class for scoped objects that require properties containing LOCALIZABLE string.
    /// 
    /// The Product object can get LOCALIZABLE string values based on the current calling culture.
    /// </summary>
    public abstract class ScopedObjectBase : IScopedObject
    {
        /// <summary>
        /// Class constructor.
        /// </summary>
        public ScopedObjectBase()
        {
            // Starts non-null so lookups work before any property is added, though the setter can
            // still assign null.
            this.PropertyList = new List<IProperty>();
        }

        /// <summary>
        /// Gets and sets a list of properties of the scoped object.
        /// </summary>
        [XmlIgnore]
        public List<IProperty> PropertyList { get; set; }

        /// <summary>
        /// Retrieves a property's value from the list in the scoped objects based on the 
        /// property name. If the property does not exist in the list, null is returned.
        /// </summary>
        /// <param name="propertyName">Name of the property value to retrieve</param>
        /// <returns>The property's value or null if not found</returns>
        public string GetPropertyValue(string propertyName)
        {
            if (null == this.PropertyList)
                return null;

            // Matches on the property name, and Equals is case-sensitive; the first match wins
            // when names repeat.
            IProperty prop = this.PropertyList.FirstOrDefault(candidate => candidate.Name.Equals(propertyName));
            return prop == null ? null : prop.Value;
        }

        /// <summary>
        /// Returns the value of a property as a specific type.
        /// </summary>
        /// <typeparam name="TType">The type of the property that should be retrieved</typeparam>
        /// <param name="propertyName">Name of the property value to retrieve</param>
        /// <returns>The property's value or null if not found</returns>
        public TType GetPropertyValue<TType>(string propertyName)
        {
            string val = this.GetPropertyValue(propertyName);
            if (null == val)
                return default(TType);

            // The dynamic casts let one generic method return string, int or bool without a
            // per-type overload.
            if (typeof(TType) == typeof(string))
            {
                return (dynamic)val;
            }
            if (typeof(TType) == typeof(int))
            {
                int number = 0;
                // A value that fails to parse falls through to default, so "abc" read as int gives
                // 0, the same as a missing property.
                if (Int32.TryParse(val, out number))
                    return (dynamic)number;
            }
            if (typeof(TType) == typeof(bool))
            {
                bool bval = false;
                if (Boolean.TryParse(val, out bval))
                    return (dynamic)bval;
            }
            // Types other than string, int and bool always yield their default, even when the
            // value exists.
            return default(TType);
        }
    }
}
