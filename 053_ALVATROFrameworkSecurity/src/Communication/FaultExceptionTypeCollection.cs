namespace ALVATRO.Framework.Security.Communication
{
    using System;
    using System.Configuration;

    /// <summary>
    /// Represents a collection of <see cref="FaultExceptionType"/> elements.
    /// </summary>
    public sealed class FaultExceptionTypeCollection : ConfigurationElementCollection
    {
        /// <summary>
        /// Gets a <see cref="FaultExceptionType"/> element.
        /// </summary>
        /// <param name="index">The index of property to find.</param>
        /// <returns><see cref="FaultExceptionType"/> element.</returns>
        public FaultExceptionType this[int index]
        {
            get
            {
                return (FaultExceptionType)this.BaseGet(index);
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FaultExceptionTypeCollection"/> class.
        /// </summary>
        public FaultExceptionTypeCollection()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FaultExceptionTypeCollection"/> class.
        /// </summary>
        /// <param name="exceptionTypes">The exception types to add.</param>
        public FaultExceptionTypeCollection(Type[] exceptionTypes)
        {
            // A null array throws here. An empty array gives an empty collection, which the
            // behavior treats as "no filter".
            foreach (Type type in exceptionTypes)
            {
                // Each type is stored as its assembly-qualified name so it round-trips through
                // configuration text.
                this.BaseAdd(new FaultExceptionType(type.AssemblyQualifiedName));
            }
        }

        /// <summary>
        /// Creates a new <see cref="T:System.Configuration.ConfigurationElement"/>.
        /// </summary>
        /// <returns>
        /// A new <see cref="T:System.Configuration.ConfigurationElement"/>.
        /// </returns>
        protected override ConfigurationElement CreateNewElement()
        {
            // The configuration system calls this for each element it reads from the HandleTypes
            // section.
            return new FaultExceptionType();
        }

        /// <summary>
        /// Gets the element key for a specified configuration element when overridden in a derived class.
        /// </summary>
        /// <param name="element">The <see cref="T:System.Configuration.ConfigurationElement"/> to return the key for.</param>
        /// <returns>
        /// An <see cref="T:System.Object"/> that acts as the key for the specified <see cref="T:System.Configuration.ConfigurationElement"/>.
        /// </returns>
        protected override object GetElementKey(ConfigurationElement element)
        {
            // The assembly-qualified type name is the element key.
            return (element as FaultExceptionType).Type;
        }
    }
}
