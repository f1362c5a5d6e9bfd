#region << Using >>
using System;
using System.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Common;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;
using ALVATRO.ToolPattern;
#endregion

namespace ALVATRO.Framework.ExceptionHandling.Configuration
{
	/// <summary>
	///	Copied from <b>Microsoft Enterpise Library 4.1</b>.
	/// </summary>

	[ConfigurationCollection(typeof(DefaultPolicySettings))]
    public class DefaultExceptionPoliciesCollection : ConfigurationElementCollection
    {
        /// <summary>
        /// <see cref="ConfigurationElementCollection.CreateNewElement()"/>
        /// </summary>
        protected override ConfigurationElement CreateNewElement()
        {
            return new DefaultPolicySettings();
        }

        /// <summary>
        /// <see cref="ConfigurationElementCollection.GetElementKey"/>
        /// </summary>
        protected override object GetElementKey(ConfigurationElement element)
        {
            // The element itself is the key, so every entry counts as distinct, even two mappings
            // that name the same exception type.
            return element;
        }
    }

    /// <summary>
    /// Represents mapping name between an exception type and an exception policy
    /// </summary>
    public class DefaultPolicySettings : ConfigurationElement
    {
        private const string ExceptionTypePropertyName = "exceptionType";
        private const string PolicyName = "policyName";

        private static readonly AssemblyQualifiedTypeNameConverter typeConverter = new AssemblyQualifiedTypeNameConverter();

        /// <summary>
        /// Gets the name of the assembly qualified type.
        /// </summary>
        /// <value>
        /// The name of the assembly qualified type.
        /// </value>
        [ConfigurationProperty(ExceptionTypePropertyName)]
        public string ExceptionTypeName
        {
            get { return (string)this[ExceptionTypePropertyName]; }
            set { this[ExceptionTypePropertyName] = value; }
        }

        [ConfigurationProperty(PolicyName, IsRequired = true)]
        public string Policy
        {
            get { return (string)this[PolicyName]; }
            set { this[PolicyName] = value; }
        }

        /// <summary>
        /// Converted on every read, so a type name that cannot be resolved throws here rather than
        /// when the configuration loads.
        /// </summary>
        public Type Type
        {
            get
            {
                // ExceptionTypeName is not required, so it may be missing; what the converter does
                // then depends on the converter.
                return (Type)typeConverter.ConvertFrom(ExceptionTypeName);
            }
            set
            {
                ExceptionTypeName = typeConverter.ConvertToString(value);
            }
        }
    }
} //namespace
