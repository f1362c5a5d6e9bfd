// Stand-in for Microsoft Enterprise Library 5 (not served by the package registry), written for this project.
using System;
using System.ComponentModel;
using System.Configuration;
using System.Globalization;

namespace Microsoft.Practices.EnterpriseLibrary.Common.Configuration
{
    /// <summary>
    /// Converts between a type and its assembly-qualified name; an empty name is no type.
    /// </summary>
    public class AssemblyQualifiedTypeNameConverter : ConfigurationConverterBase
    {
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            string typeName = (string)value;
            if (string.IsNullOrEmpty(typeName))
            {
                return null;
            }

            Type type = Type.GetType(typeName, false);
            if (type == null)
            {
                throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, "The type \"{0}\" cannot be loaded.", typeName));
            }

            return type;
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            Type type = value as Type;
            return type != null ? type.AssemblyQualifiedName : null;
        }
    }

    /// <summary>
    /// Names the configuration element class that holds the settings of the class it marks.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
    public sealed class ConfigurationElementTypeAttribute : Attribute
    {
        public ConfigurationElementTypeAttribute(Type configurationType)
        {
            ConfigurationType = configurationType;
        }

        public Type ConfigurationType { get; private set; }
    }
}
