// Stand-in for Microsoft Enterprise Library 5 (not served by the package registry), written for this project.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Xml;

namespace Microsoft.Practices.EnterpriseLibrary.Common.Configuration
{
    /// <summary>
    /// A collection of named elements (&lt;add name="..." /&gt;), in configuration order.
    /// </summary>
    public class NamedElementCollection<T> : ConfigurationElementCollection, IEnumerable<T>
        where T : NamedConfigurationElement, new()
    {
        public T Get(string name)
        {
            return (T)BaseGet(name);
        }

        public bool Contains(string name)
        {
            return BaseGet(name) != null;
        }

        public void Add(T element)
        {
            BaseAdd(element, true);
        }

        public new IEnumerator<T> GetEnumerator()
        {
            foreach (T element in (System.Collections.IEnumerable)this)
            {
                yield return element;
            }
        }

        protected override ConfigurationElement CreateNewElement()
        {
            return new T();
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            return ((T)element).Name;
        }
    }

    /// <summary>
    /// A collection of named elements whose element class is chosen by the type each entry names: the
    /// named type carries a <see cref="ConfigurationElementTypeAttribute"/> giving the class of its settings.
    /// </summary>
    public class NameTypeConfigurationElementCollection<T> : ConfigurationElementCollection, IEnumerable<T>
        where T : NameTypeConfigurationElement
    {
        private const string AddElementName = "add";

        public new IEnumerator<T> GetEnumerator()
        {
            foreach (T element in (System.Collections.IEnumerable)this)
            {
                yield return element;
            }
        }

        public void Add(T element)
        {
            BaseAdd(element, true);
        }

        protected override bool OnDeserializeUnrecognizedElement(string elementName, XmlReader reader)
        {
            if (elementName != AddElementName)
            {
                return base.OnDeserializeUnrecognizedElement(elementName, reader);
            }

            string typeName = reader.GetAttribute(NameTypeConfigurationElement.TypeProperty);
            if (string.IsNullOrEmpty(typeName))
            {
                throw new ConfigurationErrorsException(string.Format("The \"{0}\" attribute is missing.", NameTypeConfigurationElement.TypeProperty), reader);
            }

            Type type = Type.GetType(typeName, false);
            if (type == null)
            {
                throw new ConfigurationErrorsException(string.Format("The type \"{0}\" cannot be loaded.", typeName), reader);
            }

            var attribute = (ConfigurationElementTypeAttribute)Attribute.GetCustomAttribute(type, typeof(ConfigurationElementTypeAttribute));
            if (attribute == null || !typeof(T).IsAssignableFrom(attribute.ConfigurationType))
            {
                throw new ConfigurationErrorsException(string.Format("The type \"{0}\" names no configuration element of type {1}.", typeName, typeof(T).Name), reader);
            }

            var element = (T)Activator.CreateInstance(attribute.ConfigurationType);
            element.DeserializeFrom(reader);
            BaseAdd(element, true);
            return true;
        }

        /// <summary>
        /// Entries are created by <see cref="OnDeserializeUnrecognizedElement"/>, which knows their class.
        /// </summary>
        protected override ConfigurationElement CreateNewElement()
        {
            throw new ConfigurationErrorsException(string.Format("An entry of a {0} collection is created from the type it names.", typeof(T).Name));
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            return ((T)element).Name;
        }
    }
}
