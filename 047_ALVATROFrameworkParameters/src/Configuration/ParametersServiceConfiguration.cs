/*
 * Gives the parameters service its model from the parametersService section and the extension
 * point. Scopes, providers and strategies are built once, on first use, from their configured type
 * names and names. Parameters and mappings are rebuilt from the section and every published
 * configuration on each read. The lookups tie these together: a parameter and a scope lead through
 * a mapping to a provider. Strategies resolve their scope names through the scope list.
 */
namespace ALVATRO.Framework.Parameters.Configuration
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using ALVATRO.Framework.Parameters.DomainModel;
    using ALVATRO.Framework.Parameters.Exceptions;
    using ALVATRO.Framework.Parameters.Repositories;
    using ALVATRO.ToolPattern;
    using ALVATRO.ToolPattern.Configuration;
    using ALVATRO.ToolPattern.Extensibility;
    using ALVATRO.ToolPattern.Parameters.Configuration;
    using CommonServiceLocator;

    /// <summary>
    /// The configuration of the parameters service: providers, scopes and strategies from the
    /// <c>parametersService</c> section; parameters and mappings from that section and from every
    /// <see cref="IParametersConfiguration"/> published on the parameters configuration extension point.
    /// Providers are the container's instances of the configured types.
    /// </summary>
    public class ParametersServiceConfiguration : ConfigurationBase<ParametersServiceSection>, IParametersServiceConfiguration
    {
        private const string SectionName = "parametersService";

        private readonly IServiceLocator serviceLocator;
        private readonly IEnumerable<IParametersConfiguration> configurations;
        /// <summary>
        /// Each Lazy runs its Create method on first access, so the instances are made once and
        /// shared by all later reads.
        /// </summary>
        private readonly Lazy<IList<ScopeBase>> scopes;
        private readonly Lazy<IList<IParametersProvider>> providers;
        private readonly Lazy<IList<IScopePriorityStrategy>> strategies;

        public ParametersServiceConfiguration(IConfigurationAccessor configurationAccessor, IServiceLocator serviceLocator, IExtensionPoint<IParametersConfiguration> configurations)
            : base(configurationAccessor, SectionName, true)
        {
            Requires.NotNull(serviceLocator, "serviceLocator");

            this.serviceLocator = serviceLocator;
            // A null extension point is treated as one that publishes nothing.
            this.configurations = configurations ?? Enumerable.Empty<IParametersConfiguration>();
            this.scopes = new Lazy<IList<ScopeBase>>(this.CreateScopes);
            this.providers = new Lazy<IList<IParametersProvider>>(this.CreateProviders);
            this.strategies = new Lazy<IList<IScopePriorityStrategy>>(this.CreateStrategies);
        }

        public IEnumerable<ScopeBase> Scopes
        {
            get { return this.scopes.Value; }
        }

        /// <summary>
        /// Read anew on each access, so parameters published later on the extension point are seen.
        /// </summary>
        public IEnumerable<Parameter> Parameters
        {
            get
            {
                // The section's parameters come before the published ones. GetParameterByName
                // takes the first match, so a name in the section wins over the same name
                // published later.
                return this.ParametersElements
                    .SelectMany(element => element.Parameters.Cast<ParameterSettings>())
                    .Select(CreateParameter)
                    .ToList();
            }
        }

        public IEnumerable<IParametersProvider> Providers
        {
            get { return this.providers.Value; }
        }

        public IEnumerable<Mapping> Mappings
        {
            get
            {
                return this.MappingsElements
                    .SelectMany(element => element.Mappings.Cast<MappingSettings>())
                    .Select(m => new Mapping(m.Parameter, m.Scope, m.Provider))
                    .ToList();
            }
        }

        public IEnumerable<IScopePriorityStrategy> Strategies
        {
            get { return this.strategies.Value; }
        }

        public string DefaultStrategyName
        {
            get { return this.Section.DefaultStrategy; }
        }

        /// <summary>
        /// The provider of the mapping that names the parameter in the scope, else of the mapping that holds for
        /// the whole scope; <c>null</c> when neither exists.
        /// </summary>
        public IParametersProvider GetProviderFor(Parameter parameter, ScopeBase scope)
        {
            Requires.NotNull(parameter, "parameter");
            Requires.NotNull(scope, "scope");

            // Mappings is rebuilt on each read, so every call sees the current mappings. For
            // example, scope User has {A to P1} and {no parameter to P2}: parameter A gets P1, and
            // parameter B falls back to P2.
            List<Mapping> scopeMappings = this.Mappings.Where(m => m.ScopeName == scope.Name).ToList();
            Mapping mapping = scopeMappings.FirstOrDefault(m => m.ParameterName == parameter.Name)
                ?? scopeMappings.FirstOrDefault(m => string.IsNullOrEmpty(m.ParameterName));
            if (mapping == null)
            {
                return null;
            }

            // A mapping that names an unconfigured provider throws, unlike the case of no mapping
            // at all, which returns null.
            IParametersProvider provider = this.Providers.FirstOrDefault(p => p.Name == mapping.ProviderName);
            if (provider == null)
            {
                throw ExceptionFactory.ProviderNotFound(parameter.Name, scope.Name);
            }

            return provider;
        }

        public ScopeBase GetScopeByName(string scopeName)
        {
            // Throws when the name is unknown. GetProviderByName instead returns null.
            ScopeBase scope = this.Scopes.FirstOrDefault(s => s.Name == scopeName);
            if (scope == null)
            {
                throw ExceptionFactory.ScopeNotFound(scopeName);
            }

            return scope;
        }

        public Parameter GetParameterByName(string parameterName)
        {
            Parameter parameter = this.Parameters.FirstOrDefault(p => p.Name == parameterName);
            if (parameter == null)
            {
                throw ExceptionFactory.ParameterNotFound(parameterName);
            }

            return parameter;
        }

        public IParametersProvider GetProviderByName(string providerName)
        {
            return this.Providers.FirstOrDefault(p => p.Name == providerName);
        }

        private IEnumerable<ParametersElement> ParametersElements
        {
            get
            {
                // Null elements are filtered out, whether the section lacks the element or a
                // published configuration lists a null one.
                return new[] { this.Section.Parameters }
                    .Concat(this.configurations.Where(c => c.ParametersElements != null).SelectMany(c => c.ParametersElements))
                    .Where(e => e != null);
            }
        }

        private IEnumerable<MappingsElement> MappingsElements
        {
            get
            {
                return new[] { this.Section.Mappings }
                    .Concat(this.configurations.Where(c => c.MappingsElements != null).SelectMany(c => c.MappingsElements))
                    .Where(e => e != null);
            }
        }

        private static Parameter CreateParameter(ParameterSettings settings)
        {
            // Converters.TypeName turns the configured type name into a Type. The type's own
            // converter then reads the default value in the invariant culture.
            Type type = (Type)Converters.TypeName.ConvertFrom(settings.TypeName);
            // A missing defaultValue attribute reads as empty text: no default (null) for a type other than string,
            // whose converter cannot read empty text (dictionaries, settings objects).
            object defaultValue = settings.DefaultValue == null || (settings.DefaultValue.Length == 0 && type != typeof(string))
                ? null
                : TypeDescriptor.GetConverter(type).ConvertFromInvariantString(settings.DefaultValue);

            return new Parameter(settings.Name, type, defaultValue);
        }

        private IList<ScopeBase> CreateScopes()
        {
            var result = new List<ScopeBase>();
            foreach (NamedTypeElement element in this.Section.Scopes)
            {
                Type type = (Type)Converters.TypeName.ConvertFrom(element.TypeName);
                // The Assignable check runs before any instance is made. Activator.CreateInstance
                // then needs a public parameterless constructor on the scope type.
                Requires.Assignable(type, typeof(ScopeBase), "type");

                var scope = (ScopeBase)Activator.CreateInstance(type);
                // Scope names come from configuration only, set after construction.
                scope.Name = element.Name;
                result.Add(scope);
            }

            return result;
        }

        private IList<IParametersProvider> CreateProviders()
        {
            var result = new List<IParametersProvider>();
            foreach (NamedTypeElement element in this.Section.Providers)
            {
                Type type = (Type)Converters.TypeName.ConvertFrom(element.TypeName);
                Requires.Assignable(type, typeof(IParametersProvider), "type");

                // Providers come from the service locator, so they can get their own dependencies.
                // Name is assigned afterwards from the element.
                var provider = (IParametersProvider)this.serviceLocator.GetInstance(type);
                provider.Name = element.Name;
                result.Add(provider);
            }

            return result;
        }

        private IList<IScopePriorityStrategy> CreateStrategies()
        {
            var result = new List<IScopePriorityStrategy>();
            foreach (StrategyElement element in this.Section.Strategies)
            {
                // The comma-separated list keeps its order. For example, "User, Machine" splits
                // into "User" and " Machine", and trimming makes them "User" and "Machine".
                // RemoveEmptyEntries drops the empty part of "User,,Machine". A part made only of
                // blanks trims to empty text, which GetScopeByName rejects by throwing. Calling
                // GetScopeByName here builds the scopes first if they are not built yet.
                IList<ScopeBase> strategyScopes = element.Scopes
                    .Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
                    .Select(name => this.GetScopeByName(name.Trim()))
                    .ToList();
                result.Add(new ScopePriorityStrategy(element.Name, strategyScopes));
            }

            return result;
        }
    }
}
