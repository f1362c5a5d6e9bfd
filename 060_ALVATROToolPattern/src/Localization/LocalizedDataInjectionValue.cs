using Microsoft.Practices.ObjectBuilder2;
using Microsoft.Practices.Unity;

namespace ALVATRO.ToolPattern.Localization
{
    /// <summary>
    /// Represents a localized data injection value.
    /// </summary>
    public class LocalizedDataInjectionValue : TypedInjectionValue
    {

        private readonly IDependencyResolverPolicy builderPolicy;

        /// <summary>
        /// Creates a new <see cref="LocalizedDataInjectionValue"/>.
        /// </summary>
        /// <param name="parameterType">The type of the parameter for which the value is being created.</param>
        /// <param name="resourceKey">The resource key for the data.</param>
        /// <param name="resourceName">The name of the resource that contains the data.</param>
        public LocalizedDataInjectionValue(System.Type parameterType, string resourceKey, string resourceName)
            : base(parameterType)
        {
            // The arguments are checked once here, so Resolve relies on non-empty key and name.
            Requires.NotNull(parameterType, "parameterType");
            Requires.NotNullOrEmpty(resourceKey, "resourceKey");
            Requires.NotNullOrEmpty(resourceName, "resourceName");

            // A single policy is built per value and shared by every resolve.
            this.builderPolicy = new LocalizedDataResolverPolicy(resourceKey, resourceName);
        }

        public override IDependencyResolverPolicy GetResolverPolicy(System.Type typeToBuild)
        {
            // typeToBuild is ignored; every type gets the same key and resource.
            return this.builderPolicy;
        }

        private class LocalizedDataResolverPolicy : IDependencyResolverPolicy
        {
            private readonly string resourceKey;
            private readonly string resourceName;

            public LocalizedDataResolverPolicy(string resourceKey, string resourceName)
            {
                this.resourceKey = resourceKey;
                this.resourceName = resourceName;
            }

            public object Resolve(IBuilderContext context)
            {
                Requires.NotNull(context, "context");
                // The provider is fetched from the container on every Resolve rather than cached,
                // so the current registration supplies the data each time.
                ILocalizationProvider provider = context.NewBuildUp<IUnityContainer>().Resolve<ILocalizationProvider>();
                return provider.GetLocalizedData(this.resourceKey, this.resourceName);
            }
        }

    }
}
