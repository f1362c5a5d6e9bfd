using System;
using System.Collections.Generic;
using System.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration.ContainerModel;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.Configuration;
using System.Linq;

namespace ALVATRO.Framework.ExceptionHandling.Configuration
{
	/// <summary>
	/// Policy settings that either use the standard block, when the type attribute is empty, or
	/// name a custom IExceptionPolicy type.
	/// </summary>
	public class ExceptionPolicySettings : ExceptionPolicyData
    {
        private static readonly AssemblyQualifiedTypeNameConverter TypeConverter = new AssemblyQualifiedTypeNameConverter();
        private const string TypeProperty = "type";


        /// <summary>
        /// Gets the type name of the exception policy assembly qualified name.
        /// </summary>
        /// <value>
        /// The type.
        /// </value>
        public Type Type
        {
            get { return (Type)TypeConverter.ConvertFrom(TypeName); }
            set { TypeName = TypeConverter.ConvertToString(value); }
        }

        /// <summary>
        /// Gets the type name of the exception policy assembly qualified name.
        /// </summary>
        /// <value>
        /// The type.
        /// </value>
        [ConfigurationProperty(TypeProperty, IsRequired = false)]
        public string TypeName
        {
            get { return (string)base[TypeProperty]; }
            set { base[TypeProperty] = value; }
        }

        /// <summary>
        /// Initializes new instance of the ExceptionPolicySettings class with a name value provided.
        /// </summary>
        /// <param name="name">The name of the exception policy configuration element.</param>
        public ExceptionPolicySettings(string name) : base(name) {}

        /// <summary>
        /// Initializes new instance of the ExceptionPolicySettings class with a default.
        /// </summary>
        public ExceptionPolicySettings() {}

        /// <summary>
        /// Returns the enumeration of <see cref="TypeRegistration" /> required for configuring the container.
        /// </summary>
        /// <returns>enumeration of <see cref="TypeRegistration" /> required for configuring the containment.</returns>
        public IEnumerable<TypeRegistration> GetRegistrations(IConfigurationSource configurationSource)
        {
            var registrations = new List<TypeRegistration>();

            // Registrations are built only for standard-block policies; a policy with a custom
            // type gives an empty list.
            if(TypeName.Equals(string.Empty))
            {
                registrations.AddRange(GetRegistration(configurationSource));

                foreach (ExceptionTypeData etd in ExceptionTypes)
                {
                    // The registration name of the exception type becomes the prefix for its
                    // handlers, so the handlers are tied to that type within this policy.
                    var policyTypeRegistration = etd.GetRegistration(Name);
                    registrations.Add(policyTypeRegistration);

                    registrations.AddRange(
                        etd.ExceptionHandlers.SelectMany(ehd => ehd.GetRegistrations(policyTypeRegistration.Name)));
                }
            }

            return registrations;
        }
    }
} //namespace ALVATRO.Framework.ExceptionHandling.Configuration
