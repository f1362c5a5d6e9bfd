using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;

namespace ALVATRO.ToolPattern.Presentation.Data
{
    /// <summary>
    /// Implements methods to get or set property values on objects specified by <see cref="IEditable"/>.
    /// </summary>
    public class Property
    {
        #region Members
        // ----------------------------------------------------------------------

        private readonly PropertyInfo propertyInfo;
        private readonly Func<object, object> getter;
        private readonly Action<object, object> setter;
        #endregion

        #region Properties
        // ----------------------------------------------------------------------

        /// <summary>
        /// Gets the property name as it appears in the code.
        /// </summary>
        internal String Name
        {
            get { return propertyInfo.Name; }
        }

        /// <summary>
        /// Gets the type of the component this <see cref="Property"/> is bound to.
        /// </summary>
        internal Type ComponentType
        {
            get { return propertyInfo.DeclaringType; }
        }

        /// <summary>
        /// Gets the type of the property as it appears in code.
        /// </summary>
        internal Type PropertyType
        {
           get { return propertyInfo.PropertyType; }
        }

        /// <summary>
        /// Gets a value indicating whether a type of the property is a complex type.
        /// </summary>
        /// <returns><value>true</value> if property type is complex type; otherwise, <value>false</value>.</returns>
        internal Boolean IsComplex
        {
            // Any reference type except string counts as complex, so arrays and collections get
            // nested adapters; strings are edited as plain values.
            get { return !propertyInfo.PropertyType.IsValueType && !propertyInfo.PropertyType.Equals(typeof(String)); }
        }

        /// <summary>
        /// Gets a value indicating whether a type of the property is a collection type.
        /// </summary>
        /// <returns><value>true</value> if property type is collection type; otherwise, <value>false</value>.</returns>
        internal Boolean IsCollection
        {
            get
            {
                var result = false;
                // Interface types qualify only if they are ICollection<T> itself; concrete types
                // qualify if they implement ICollection<T>.
                if (propertyInfo.PropertyType.IsInterface)
                {
                    if (propertyInfo.PropertyType.IsGenericType && propertyInfo.PropertyType.GetGenericTypeDefinition() == typeof(ICollection<>))
                    {
                        result = true; 
                    }
                }
                else
                {
                    // The lookup is by the generic interface's name and arity, so any
                    // ICollection`1 matches.
                    result = propertyInfo.PropertyType.GetInterface("ICollection`1") != null;
                }
                return result;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the property value can be obtained.
        /// </summary>
        internal Boolean CanGetValue
        {
            get { return getter != null; }
        }

        /// <summary>
        /// Gets a value indicating whether the property has a setter.
        /// </summary>
        internal Boolean CanSetValue
        {
            get { return setter != null; }
        }
        #endregion

        #region Constructors
        // ----------------------------------------------------------------------

        /// <summary>
        /// Initializes a new instance of the <see cref="ALVATRO.ToolPattern.Presentation.Data.Property"/> class.
        /// </summary>
        /// <param name="propertyInfo">Property information.</param>
        /// <param name="getter">Function that extracts property value.</param>
        /// <param name="setter">Action that sets property value.</param>
        internal Property(PropertyInfo propertyInfo, Func<object, object> getter, Action<object, object> setter)
        {
            this.propertyInfo = propertyInfo;
            this.getter = getter;
            this.setter = setter;
        }
        #endregion

        #region Methods
        // ----------------------------------------------------------------------

        /// <summary>
        /// Determines whether the specified <see cref="T:System.Object"/> is equal to the current <see cref="T:System.Object"/>.
        /// </summary>
        /// <returns>true if the specified <see cref="T:System.Object"/> is equal to the current <see cref="T:System.Object"/>; otherwise, false.</returns>
        /// <param name="obj">The <see cref="T:System.Object"/> to compare with the current <see cref="T:System.Object"/>. </param>
        public override bool Equals(object obj)
        {
            Property prop = obj as Property;

            if (prop == null)
            {
                return false;
            }

            // Equality and hashing use only the PropertyInfo, so separately created descriptors
            // for the same property share one dictionary key.
            return this.propertyInfo == prop.propertyInfo;
        }

        /// <summary>
        /// Serves as a hash function for a particular type. <see cref="M:System.Object.GetHashCode"/> is suitable for use in hashing
        /// algorithms and data structures such as a hash table.
        /// </summary>
        /// <returns>A hash code for the current <see cref="T:System.Object"/>.</returns>
        public override int GetHashCode()
        {
            return propertyInfo.GetHashCode();
        }

        /// <summary>
        /// Gets the value of the property that the property descriptor describes.
        /// </summary>
        /// <returns>The value of a property for a given component.</returns>
        /// <param name="component">Component for which to retrieve the property value.</param>
        internal Object GetValue(Object component)
        {
            // Reading a property without a getter throws rather than returning null.
            if (!this.CanGetValue)
            {
                throw ExceptionBuilder.NotSupported();
            }
            return getter(component);
        }

        /// <summary>
        /// Sets the value of the property that the property descriptor describes. 
        /// </summary>
        /// <param name="component">Component for which to retrieve the property value.</param>
        /// <param name="value">New value</param>
        internal void SetValue(Object component, object value)
        {
            if (!CanSetValue)
            {
                throw ExceptionBuilder.NotSupported();
            }
            setter(component, value);
        }
        #endregion
    }
}
