namespace ALVATRO.Framework.Parameters.Configuration
{
    using System.Collections.Generic;
    using ALVATRO.Framework.Parameters.DomainModel;
    using ALVATRO.Framework.Parameters.Repositories;

    /// <summary>
    /// Defines the entry point to check the parameters service configuration.
    /// </summary>
    public interface IParametersServiceConfiguration
    {
        /// <summary>
        /// Gets all scopes that are configured in the <see cref="IParametersServiceConfiguration" /> file.
        /// </summary>
        /// <returns>The scopes that are configured.</returns>
        IEnumerable<ScopeBase> Scopes { get; }

        /// <summary>
        /// Gets all parameters that are configured in the <see cref="IParametersServiceConfiguration" /> file.
        /// </summary>
        /// <returns>The parameters that are configured.</returns>
        IEnumerable<Parameter> Parameters { get; }

        /// <summary>
        /// Gets all parameters providers that are configured in the <see cref="IParametersServiceConfiguration" /> file.
        /// </summary>
        /// <returns>The parameters providers that are configured.</returns>
        IEnumerable<IParametersProvider> Providers { get; }

        /// <summary>
        /// Gets all mappings that are configured in the <see cref="IParametersServiceConfiguration" /> file.
        /// </summary>
        /// <returns>The mappings that are configured.</returns>
        IEnumerable<Mapping> Mappings { get; }

        /// <summary>
        /// Gets all scopes priority strategies that are configured in the <see cref="IParametersServiceConfiguration" /> file.
        /// </summary>
        /// <returns>The scopes priority strategies that are configured.</returns>
        IEnumerable<IScopePriorityStrategy> Strategies { get; }

        /// <summary>
        /// Gets the default strategy name.
        /// </summary>
        string DefaultStrategyName { get; }

        /// <summary>
        /// Queries the <see cref="IParametersServiceConfiguration"/> for the provider to be 
        /// used to perform actions over a specific parameter in a specific scope.
        /// </summary>
        /// <param name="parameter">the parameter to read or write</param>
        /// <param name="scope">the scope</param>
        /// <returns>the parameter providers for a given parameter and scope.</returns>
        IParametersProvider GetProviderFor(Parameter parameter, ScopeBase scope);

        /// <summary>
        /// Gets the scope according with the given scope name.
        /// </summary>
        /// <param name="scopeName">Scope name</param>
        /// <returns>The scope according with the given scope name.</returns>
        ScopeBase GetScopeByName(string scopeName);

        /// <summary>
        /// Gets the parameter according with the given parameter name.
        /// </summary>
        /// <param name="parameterName">Parameter name</param>
        /// <returns>The parameter according with the given parameter name.</returns>
        Parameter GetParameterByName(string parameterName);

        /// <summary>
        /// Gets the parameter provider according with the given parameter provider name.
        /// </summary>
        /// <param name="providerName">Parameter provider name</param>
        /// <returns>The parameter provider according with the given parameter provider name.</returns>
        IParametersProvider GetProviderByName(string providerName);
    }
}
