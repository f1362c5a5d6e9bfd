// Stand-in for Microsoft Enterprise Library 5 (not served by the package registry), written for this project.
using System;
using System.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration.ContainerModel;

namespace Microsoft.Practices.EnterpriseLibrary.ExceptionHandling
{
    /// <summary>
    /// Builds the exception policies of the "exceptionHandling" section of a configuration source, from
    /// the registrations the section gives.
    /// </summary>
    public class ExceptionPolicyFactory : IDisposable
    {
        public const string SectionName = "exceptionHandling";

        private readonly IConfigurationSource configurationSource;
        private readonly object syncObject = new object();
        private TypeRegistrationContainer container;

        public ExceptionPolicyFactory(IConfigurationSource configurationSource)
        {
            if (configurationSource == null)
            {
                throw new ArgumentNullException("configurationSource");
            }

            this.configurationSource = configurationSource;
        }

        /// <summary>
        /// Gets the policy of the name.
        /// </summary>
        public ExceptionPolicyImpl Create(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentException("The policy name is empty.", "name");
            }

            return (ExceptionPolicyImpl)Container.Resolve(typeof(ExceptionPolicyImpl), name);
        }

        private TypeRegistrationContainer Container
        {
            get
            {
                lock (syncObject)
                {
                    if (container == null)
                    {
                        var section = configurationSource.GetSection(SectionName) as ITypeRegistrationsProvider;
                        if (section == null)
                        {
                            throw new ConfigurationErrorsException(string.Format("The \"{0}\" section is missing.", SectionName));
                        }

                        container = new TypeRegistrationContainer(section.GetRegistrations(configurationSource));
                    }

                    return container;
                }
            }
        }

        public void Dispose()
        {
            lock (syncObject)
            {
                container = null;
            }
        }
    }
}
