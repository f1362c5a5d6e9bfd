/*
 * Fills a policy container from the "exceptionHandling" configuration section. First each
 * configured policy is built by an ExceptionPolicyFactory and registered under its name. Then each
 * default mapping looks up a policy by name in the container and binds it to an exception type.
 * When a context is supplied, it records the registered policy names and the mapped types.
 */
using System;
using ALVATRO.Framework.ExceptionHandling.Configuration;
using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.Configuration;
using ALVATRO.ToolPattern.ExceptionHandling;

namespace ALVATRO.Framework.ExceptionHandling.Configuration
{
	public class ExceptionPolicyContainerConfigurator : IExceptionPolicyContainerConfigurator
    {
        private const string ConfigurationSectionName = "exceptionHandling";
        private IConfigurationAccessor configurationAccessor;

        /// <summary>
        /// Initializes a new instance of the <see cref="ExceptionPolicyContainerConfigurator"/> class.
        /// </summary>
        /// <param name="configurationAccessor">The configuration accessor.</param>
        public ExceptionPolicyContainerConfigurator(IConfigurationAccessor configurationAccessor)
        {
            // Requires
            Requires.NotNull(configurationAccessor, "configurationAccessor");

            this.configurationAccessor = configurationAccessor;
        }

        /// <summary>
        /// Configures the specified exception policy container.
        /// </summary>
        /// <param name="container">The container.</param>
        public void Configure(IPolicyContainer container)
        {
            // Requires
            Requires.NotNull(container, "container");

            // Passing a null context means only the container is filled and nothing is recorded.
            Configure(null, container);
        }

        /// <summary>
        /// Configures the specified context.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="container">The container.</param>
        public void Configure(IExceptionHandlingContext context, IPolicyContainer container)
        {
            // Requires.
            Requires.NotNull(container, "container");

            ExceptionHandlingSettings settings = (ExceptionHandlingSettings)configurationAccessor.GetSection(ConfigurationSectionName);
            // The factory wraps the same accessor in a ConfigurationSourceAdapter, so
            // library-built policies read the same configuration as this section.
            ExceptionPolicyFactory exceptionPolicyFactory = new ExceptionPolicyFactory(configurationAccessor);
            foreach (ExceptionPolicySettings exceptionPolicySettings in settings.ExceptionPolicies)
            {
                // An empty type name yields a library policy wrapped in an
                // EnterpriseLibraryPolicyAdapter; otherwise the configured type is instantiated
                // and cast to IExceptionPolicy.
                IExceptionPolicy exceptionPolicy = exceptionPolicyFactory.Create(exceptionPolicySettings);
                container.Register(exceptionPolicySettings.Name, exceptionPolicy);

                if (context != null)
                {
                    context.Policies.Add(exceptionPolicySettings.Name);
                }
            }

            // This loop must run after all named policies are registered, because each mapping
            // resolves its policy from the container by name.
            foreach (DefaultPolicySettings defaultPolicySettings in settings.DefaultPolicies)
            {
                IExceptionPolicy exceptionPolicy = container.Resolve(defaultPolicySettings.Policy);
                // Type converts the configured assembly-qualified exception type name into a Type
                // each time it is read.
                container.RegisterDefaultPolicyForException(defaultPolicySettings.Type, exceptionPolicy);

                if (context != null)
                {
                    context.Types.Add(defaultPolicySettings.Type);
                }
            }
        }
    }
} //namespace ALVATRO.Framework.ExceptionHandling.Configuration
