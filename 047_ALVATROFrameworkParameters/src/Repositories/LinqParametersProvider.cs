/*
 * Stores, reads and deletes parameter values in a database through repositories from an
 * IRepositoryContext. A value is identified by three things together: its parameter's name, its
 * scope's name and its value id key. GetValue and ResetValue look up that single row, while
 * SetValue updates it or first builds it from existing or newly added Parameter, ValueId and scope
 * rows. Repositories only queue changes, which reach the database when the context's Commit runs;
 * SetValue always commits, and ResetValue commits only after a delete.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using ALVATRO.Framework.Parameters.DomainModel;
using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.Data;
using ALVATRO.ToolPattern.Data.Specification;

namespace ALVATRO.Framework.Parameters.Repositories
{
	public class LinqParametersProvider : IParametersProvider
	{
		private readonly IRepositoryContext repositoryContext;

		public string Name { get; set; }
		
		public LinqParametersProvider( IRepositoryContext repositoryContext )
		{
			Requires.NotNull( repositoryContext, "repositoryContext" );

			this.repositoryContext = repositoryContext;
		}

		/// <summary>
		/// Convenience path that wraps a new ParametersContext for the named connection string in a
		/// ParametersRepositoryContext.
		/// </summary>
		public LinqParametersProvider( string connectionStringName )
			: this( new ParametersRepositoryContext( new ParametersContext( connectionStringName ) ) )
		{ }

		#region Implementation of IParametersProvider

		public Value GetValue( Parameter parameter, ScopeBase scope, ValueId valueId )
		{
			#region Pre-conditions

			Requires.NotNull( parameter, "parameter" );
			Requires.NotNull( scope, "scope" );
			Requires.NotNull( valueId, "valueId" );

			#endregion 

			// Matching is by names and key rather than by entity identity, so callers may pass
			// detached objects that only carry these values; with no match the result is null.
			Expression<Func<Value, bool>> filter = ( v ) =>
										v.Parameter.Name == parameter.Name
										&& v.Scope.Name == scope.Name
										&& v.ValueId.Key == valueId.Key;

			IRepository<Value, int> repository = repositoryContext.GetRepository<Value, int>();
			Specification<Value> spec = new Specification<Value>( filter );
			return repository.GetBySpecification( spec ).FirstOrDefault();
		}

		public void SetValue( Value value )
		{
			#region Pre-conditions

			Requires.NotNull( value, "value" );

			#endregion

			// Same three-part match as GetValue, so an existing row is updated in place rather
			// than duplicated.
			Expression<Func<Value, bool>> filter = ( v ) =>
										v.Parameter.Name == value.Parameter.Name
										&& v.Scope.Name == value.Scope.Name
										&& v.ValueId.Key == value.ValueId.Key;

			IRepository<Value, int> repository = repositoryContext.GetRepository<Value, int>();
			Specification<Value> spec = new Specification<Value>( filter );
			Value entityValue = repository.GetBySpecification( spec ).FirstOrDefault();
			if ( entityValue == null )
			{
				{
					// With no row yet, each related entity is reused when one with the same name
					// or key exists and otherwise queued for insert, so all the inserts are
					// submitted together by the Commit below.
					IRepository<Parameter, int> parametersRepository = repositoryContext.GetRepository<Parameter, int>();
					Expression<Func<Parameter, bool>> parameterFilter = ( p ) => p.Name == value.Parameter.Name;
					Specification<Parameter> parameterSpec = new Specification<Parameter>( parameterFilter );
					Parameter parameter = parametersRepository.GetBySpecification( parameterSpec ).FirstOrDefault();

					if ( parameter == null )
					{
						parameter = new Parameter( value.Parameter.Name );
						parametersRepository.Add( parameter );
					}

					IRepository<ValueId, int> valueIdsRepository = repositoryContext.GetRepository<ValueId, int>();
					Expression<Func<ValueId, bool>> valueIdFilter = ( v ) => v.Key == value.ValueId.Key;
					Specification<ValueId> valueIdSpec = new Specification<ValueId>( valueIdFilter );
					ValueId valueId = valueIdsRepository.GetBySpecification( valueIdSpec ).FirstOrDefault();

					if ( valueId == null )
					{
						valueId = new ValueId( value.ValueId.Key );
						valueIdsRepository.Add( valueId );
					}

					IRepository<ScopeBase, int> scopesRepository = repositoryContext.GetRepository<ScopeBase, int>();
					Expression<Func<ScopeBase, bool>> scopesFilter = ( v ) => v.Name == value.Scope.Name;
					Specification<ScopeBase> scopeSpec = new Specification<ScopeBase>( scopesFilter );
					ScopeBase scope = scopesRepository.GetBySpecification( scopeSpec ).FirstOrDefault();

					if ( scope == null )
					{
						// Unlike Parameter and ValueId, the caller's own scope object is inserted
						// rather than a new one built from its name.
						scope = value.Scope;
						scopesRepository.Add( value.Scope );
					}

					entityValue = new Value
					              	{
					              		Parameter = parameter,
					              		ValueId = valueId,
					              		Scope = scope
					              	};

					repository.Add( entityValue );
				}
			}

			// Both the object and the serialized form are copied, for a new row as well as an
			// existing one.
			entityValue.ObjectValue = value.ObjectValue;
			entityValue.SerializedValue = value.SerializedValue;

			repositoryContext.Commit();
		}

		public void ResetValue( Value value )
		{
			#region Pre-conditions

			Requires.NotNull( value, "value" );

			#endregion

			Expression<Func<Value, bool>> filter = ( v ) =>
										v.Parameter.Name == value.Parameter.Name
										&& v.Scope.Name == value.Scope.Name
										&& v.ValueId.Key == value.ValueId.Key;

			IRepository<Value, int> repository = repositoryContext.GetRepository<Value, int>();
			Specification<Value> spec = new Specification<Value>( filter );
			Value entityValue = repository.GetBySpecification( spec ).FirstOrDefault();
			// No match means nothing to delete, so no commit happens.
			if ( entityValue != null )
			{
				repository.Delete( entityValue );
				repositoryContext.Commit();
			}
		}

		#endregion
	}
}
