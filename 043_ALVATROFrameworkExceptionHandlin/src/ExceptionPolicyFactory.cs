using System;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using ALVATRO.ToolPattern.ComponentModel;
using ALVATRO.ToolPattern.ExceptionHandling;
using ALVATRO.Framework.ExceptionHandling.Configuration;
using ALVATRO.ToolPattern.Configuration;

namespace ALVATRO.Framework.ExceptionHandling
{
	/// <summary>
	/// Builds a policy from the standard block or from a custom type, chosen by whether TypeName is
	/// empty.
	/// </summary>
	public class ExceptionPolicyFactory : DisposableBase
    {
        private IConfigurationAccessor configurationAccessor;
        private Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.ExceptionPolicyFactory policyFactory;

        /// <summary>
        /// Initializes a new instance of the <see cref="ExceptionPolicyFactory"/> class.
        /// </summary>
        /// <param name="configurationAccessor">The configuration accessor.</param>
        public ExceptionPolicyFactory(IConfigurationAccessor configurationAccessor)
        {
            this.configurationAccessor = configurationAccessor;
            policyFactory = new Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.ExceptionPolicyFactory(new ConfigurationSourceAdapter(configurationAccessor));
        }

        /// <summary>
        /// Creates the exception policy.
        /// </summary>
        /// <param name="policySettings">The policy settings.</param>
        /// <returns></returns>
        public IExceptionPolicy Create(ExceptionPolicySettings policySettings)
        {
            IExceptionPolicy exceptionPolicy = null;
            // Must match the test in ExceptionPolicySettings.GetRegistrations, so that only
            // standard-block policies have container registrations.
            if (policySettings.TypeName.Equals(string.Empty))
            {
                exceptionPolicy = new EnterpriseLibraryPolicyAdapter(policyFactory.Create(policySettings.Name));
            }
            else
            {
                // The custom type needs a public parameterless constructor; a type that does not
                // implement IExceptionPolicy gives null from "as" and does not throw.
                exceptionPolicy = Activator.CreateInstance(policySettings.Type) as IExceptionPolicy;
            }

            return exceptionPolicy;
        }

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                policyFactory.Dispose();
                // Set to null after disposal, so a later Create call throws NullReferenceException
                // on the standard path.
                policyFactory = null;
            }
        }
    }
} //namespace ALVATRO.Framework.ExceptionHandling
