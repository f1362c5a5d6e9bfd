using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using ALVATRO.Framework.Parameters.Configuration;
using ALVATRO.Framework.Parameters.DomainModel;
using ALVATRO.ToolPattern;

namespace ALVATRO.Framework.Parameters
{
	/// <summary>
	/// Parameters Catalog service that provides operations for retrieving parameter definition information.
	///
	/// <para>
	/// This service can be used to retrieve a list of the configured <seealso cref="Parameter"/>s, <seealso cref="ScopeBase"/>s and  <seealso cref="IScopePriorityStrategy"/>s
	/// that are loaded at runtime.
	/// </para>
	/// </summary>
	public class ParametersCatalogService
	{
		/// <summary>
		/// Only read from; the service keeps no copy, so every query reflects the configuration's
		/// current Scopes, Parameters and Strategies collections.
		/// </summary>
		private readonly IParametersServiceConfiguration parameterConfiguration;

		/// <summary>
		/// Initializes a new instance of the <see cref="ParametersCatalogService"/> class.
		/// </summary>
		/// <param name="configuration">The <seealso cref="IParametersServiceConfiguration"/> instance that holds the actual configuration.</param>
		public ParametersCatalogService(IParametersServiceConfiguration configuration)
		{
			this.parameterConfiguration = configuration;
		}

		/// <summary>
		/// Returns all the <seealso cref="ScopeBase"/>s that are configured.
		/// </summary>
		/// <returns>A sequence of configured <seealso cref="ScopeBase"/>s.</returns>
		public IEnumerable<ScopeBase> GetScopes()
		{
			// An always-true filter, so every configured scope is returned through the same path
			// as the filtered overload.
			return this.GetScopes(scope => true);
		}

		/// <summary>
		/// Returns a sequence of <seealso cref="ScopeBase"/>s that are configured and that satisfy the provided filter.
		/// </summary>
		/// <param name="whereExpression">A <see cref="Func{ScopeBase,Boolean}">Function</see> that represents the filter condition.</param>
		/// <returns>A sequence of configured <seealso cref="ScopeBase"/>s that satisfy the provided filter.</returns>
		public IEnumerable<ScopeBase> GetScopes(Expression<Func<ScopeBase, bool>> whereExpression)
		{
			Requires.NotNull(whereExpression, "whereExpression");

			// The expression is compiled on every call and applied in memory; Where is deferred,
			// so the filter runs only when the caller enumerates the result.
			return this.parameterConfiguration.Scopes.Where(whereExpression.Compile());
		}

		/// <summary>
		/// Returns a sequence of <seealso cref="Parameter"/>s that are configured.
		/// </summary>
		/// <returns>A sequence of the configured <seealso cref="Parameter"/>s.</returns>
		public IEnumerable<Parameter> GetParameters()
		{
			// An always-true filter returns every configured parameter.
			return this.GetParameters(param => true);
		}

		/// <summary>
		/// Returns a sequence of <seealso cref="Parameter"/>s that are configured and that satisfy the provided filter.
		/// </summary>
		/// <param name="whereExpression">A <see cref="Func{Parameter,Boolean}">Function</see> that represents the filter condition.</param>
		/// <returns>A sequence of configured <seealso cref="Parameter"/>s that satisfy the provided filter.</returns>
		public IEnumerable<Parameter> GetParameters(Expression<Func<Parameter, bool>> whereExpression)
		{
			Requires.NotNull(whereExpression, "whereExpression");

			// Deferred: later changes to the configured parameter collection are seen by a result
			// that has not been enumerated yet.
			return this.parameterConfiguration.Parameters.Where(whereExpression.Compile());
		}

		/// <summary>
		/// Returns all the <seealso cref="IScopePriorityStrategy"/>s that are configured.
		/// </summary>
		/// <returns>A collection of configured <seealso cref="IScopePriorityStrategy"/>s.</returns>
		public IEnumerable<IScopePriorityStrategy> GetStrategies()
		{
			// An always-true filter returns every configured strategy.
			return this.GetStrategies(strategy => true);
		}

		/// <summary>
		/// Returns a sequence of <seealso cref="IScopePriorityStrategy"/>s that are configured and that satisfy the provided filter.
		/// </summary>
		/// <param name="whereExpression">A <see cref="Func{IScopePriorityStrategy,Boolean}">Function</see> that represents the filter condition.</param>
		/// <returns>A sequence of configured <seealso cref="IScopePriorityStrategy"/>s that satisfy the provided filter.</returns>
		public IEnumerable<IScopePriorityStrategy> GetStrategies(
			Expression<Func<IScopePriorityStrategy, bool>> whereExpression)
		{
			Requires.NotNull(whereExpression, "whereExpression");

			// Compiled per call and evaluated lazily, as for scopes and parameters.
			return this.parameterConfiguration.Strategies.Where(whereExpression.Compile());
		}
	}
}
