// Stand-in for Microsoft Enterprise Library 5 (not served by the package registry), written for this project.
using System;
using System.Configuration;
using System.Xml;

namespace Microsoft.Practices.EnterpriseLibrary.Common.Configuration
{
    /// <summary>
    /// A configuration element with a name, its key in a <see cref="NamedElementCollection{T}"/>.
    /// </summary>
    public class NamedConfigurationElement : ConfigurationElement
    {
        public const string NameProperty = "name";

        public NamedConfigurationElement()
        {
        }

        public NamedConfigurationElement(string name)
        {
            Name = name;
        }

        [ConfigurationProperty(NameProperty, IsKey = true, IsRequired = true)]
        public string Name
        {
            get { return (string)this[NameProperty]; }
            set { this[NameProperty] = value; }
        }

        /// <summary>
        /// Reads the element from the reader; lets a collection fill an element of a type it chose itself.
        /// </summary>
        internal void DeserializeFrom(XmlReader reader)
        {
            DeserializeElement(reader, false);
        }
    }

    /// <summary>
    /// A named configuration element that also names a type (the "type" attribute).
    /// </summary>
    public class NameTypeConfigurationElement : NamedConfigurationElement
    {
        public const string TypeProperty = "type";

        private static readonly AssemblyQualifiedTypeNameConverter typeConverter = new AssemblyQualifiedTypeNameConverter();

        public NameTypeConfigurationElement()
        {
        }

        public NameTypeConfigurationElement(string name, Type type)
            : base(name)
        {
            Type = type;
        }

        [ConfigurationProperty(TypeProperty, IsRequired = true)]
        public string TypeName
        {
            get { return (string)this[TypeProperty]; }
            set { this[TypeProperty] = value; }
        }

        public Type Type
        {
            get { return (Type)typeConverter.ConvertFrom(TypeName); }
            set { TypeName = typeConverter.ConvertToString(value); }
        }
    }
}
