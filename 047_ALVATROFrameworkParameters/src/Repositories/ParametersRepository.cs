using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;
using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.Data;
using ALVATRO.ToolPattern.Data.Specification;

namespace ALVATRO.Framework.Parameters.Repositories
{
	/// <summary>
	/// Extends <see cref="RepositoryBase{TEntity,TIdentifier}"/> for reading/modifying parameter
	/// entities.
	/// </summary>
	internal class ParametersRepository<TEntity, TIdentifier> : RepositoryBase<TEntity, TIdentifier>
		where TEntity : class, IEntity<TIdentifier>
	{
		private readonly Func<DataContext> dataContext;

		internal ParametersRepository( Func<DataContext> dataContext )
		{
			this.dataContext = dataContext;
		}
		
		#region Implementation of IRepository<TEntity,TIdentifier>

		/// <summary>
		/// Gets all objects in the repository.
		/// </summary>
		/// <param name="filterType">Filter type to be applied.</param>
		/// <returns>All instances in the repository.</returns>
		public override IEnumerable<TEntity> GetAll( FilterType filterType = FilterType.FilterAll )
		{
			return dataContext().GetTable<TEntity>();
		}

		/// <summary>
		/// Gets the objects matching the provided specification.
		/// </summary>
		/// <param name="specification">The specification to use to retrieve instances.</param>
		/// <param name="filterType">Filter type to be applied.</param>
		/// <returns>The instances matching the provided specification.</returns>
		public override IEnumerable<TEntity> GetBySpecification( Specification<TEntity> specification, FilterType filterType = FilterType.FilterAll )
		{
			// Materialized with ToList so that the query runs right away while the context is
			// still alive.
			return dataContext().GetTable<TEntity>().Where( specification.Predicate ).ToList();
		}

		/// <summary>
		/// Gets the object corresponding to the provided identifier.
		/// </summary>
		/// <param name="id">The object identifier instance.</param>
		/// <returns>The instance corresponding to the provided identifier.</returns>
		public override TEntity GetById( TIdentifier id )
		{
			throw ExceptionBuilder.NotSupported();
		}

		/// <summary>
		/// Adds an entity to the repository.
		/// </summary>
		/// <param name="entity">The entity to be added.</param>
		/// <returns>The added instance.</returns>
		public override TEntity Add( TEntity entity )
		{
			// Queued only; nothing reaches the database until the context submits its changes.
			dataContext().GetTable<TEntity>().InsertOnSubmit( entity );
			return entity;
		}

		/// <summary>
		/// Updates the provided instance with new values.
		/// </summary>
		/// <param name="entity">The entity containing the new values.</param>
		public override void Update( TEntity entity )
		{
			// Tracked entities are updated by changing their properties and committing.
			throw ExceptionBuilder.NotSupported();
		}

		/// <summary>
		/// Deletes the provided entity.
		/// </summary>
		/// <param name="entity">The entity to be deleted.</param>
		public override void Delete( TEntity entity )
		{
			dataContext().GetTable<TEntity>().DeleteOnSubmit( entity );
		}
		#endregion
	}
}
