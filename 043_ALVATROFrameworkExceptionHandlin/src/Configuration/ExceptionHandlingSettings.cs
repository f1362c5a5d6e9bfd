using System.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration.ContainerModel;
using System.Collections.Generic;

namespace ALVATRO.Framework.ExceptionHandling.Configuration
{
	/// <summary>
	/// Configuration section that holds named exception policies and the default mappings from
	/// exception type to policy.
	/// </summary>
	public class ExceptionHandlingSettings : ConfigurationSection, ITypeRegistrationsProvider
    {
        private const string DefaultExceptionPoliciesPropertyName = "defaultPolicyMappings";
        private const string ExceptionPoliciesPropertyName = "exceptionPolicies";

        /// <summary>
        /// Gets the sequence that contains the exception handling policies.
        /// </summary>
        /// <value>
        /// The exception policies.
        /// </value>
        [ConfigurationProperty(ExceptionPoliciesPropertyName)]
        [ConfigurationCollection(typeof(ExceptionPolicySettings))]
        public NamedElementCollection<ExceptionPolicySettings> ExceptionPolicies
        {
            get { return (NamedElementCollection<ExceptionPolicySettings>)base[ExceptionPoliciesPropertyName]; }
        }

        /// <summary>
        /// Gets the default policies.
        /// </summary>
        /// <value>
        /// The default policies.
        /// </value>
        [ConfigurationProperty(DefaultExceptionPoliciesPropertyName)]
        public DefaultExceptionPoliciesCollection DefaultPolicies
        {
            get { return (DefaultExceptionPoliciesCollection)base[DefaultExceptionPoliciesPropertyName]; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ExceptionHandlingSettings"/> class.
        /// </summary>
        public ExceptionHandlingSettings()
        {
            // Both collections are set here so that the getters always return a collection, even
            // when the configuration file leaves the elements out.
            base[DefaultExceptionPoliciesPropertyName] = new DefaultExceptionPoliciesCollection();
            base[ExceptionPoliciesPropertyName] = new NamedElementCollection<ExceptionPolicySettings>();
        }

        /// <summary>
        /// Returns the enumeration of <see cref="TypeRegistration"/> that need to be configured.
        /// </summary>
        /// <returns>The instances for configuring the container; if no instances,
        /// then return an empty enumeration, not a <see langword="null"/> value.</returns>
        public IEnumerable<TypeRegistration> GetRegistrations(IConfigurationSource configurationSource)
        {
            List<TypeRegistration> registrations = new List<TypeRegistration>();
            // Policies are processed in configuration order, and the registrations of each policy
            // are added in that order to one list.
            foreach (var policySettings in ExceptionPolicies)
            {
                registrations.AddRange(policySettings.GetRegistrations(configurationSource));
            }

            return registrations;
        }


        /// <summary>
        /// Returns the enumeration of <see cref="TypeRegistration"/> that can be updated from the configuration source. Not
        /// all options have to be supported. If an option is not supported, you can skip it, log it, or throw an exception.
        /// </summary>
        /// <returns>The instances for configuring the container; if no instances,
        /// then return an empty enumeration, not a <see langword="null"/> value.</returns>
        public IEnumerable<TypeRegistration> GetUpdatedRegistrations(IConfigurationSource configurationSource)
        {
            // Updates are not told apart from the first load: every registration is built again
            // from the current configuration.
            return GetRegistrations(configurationSource);
        }
    }
} //namespace ALVATRO.Framework.ExceptionHandling.Configuration
