using System;
using System.Collections.Generic;
using ALVATRO.ToolPattern.Data.Specification;

namespace ALVATRO.ToolPattern.Data
{
    /// <summary>
    /// Provides a way to work with data.
    /// </summary>
    /// <typeparam name="TEntity">The entity to work with.</typeparam>
    /// <typeparam name="TIdentifier">The type of identifier of the entity.</typeparam>
    public interface IRepository<TEntity, TIdentifier> where TEntity : class, IEntity<TIdentifier>
    {
        /// <summary>
        /// Occurs when data in the repository is about to change.
        /// </summary>
        event EventHandler<RepositoryChangeEventArgs> RepositoryChanging;

        /// <summary>
        /// Occurs when data in the repository has been changed.
        /// </summary>
        event EventHandler<RepositoryChangeEventArgs> RepositoryChanged;

        /// <summary>
        /// Gets all entities.
        /// </summary>
        /// <param name="filterType">Options on filtering</param>
        /// <returns>A set of entities.</returns>
        IEnumerable<TEntity> GetAll(FilterType filterType = FilterType.FilterCommitted);
        
        /// <summary>
        /// Gets entities defined by a specification.
        /// </summary>
        /// <param name="specification">The specification that gives search criteria and sorting information.</param>
        /// <param name="filterType">Options on filtering</param>
        /// <returns>A set of entities.</returns>
        IEnumerable<TEntity> GetBySpecification(Specification<TEntity> specification, FilterType filterType = FilterType.FilterCommitted);
        
        /// <summary>
        /// Gets the entity that matches an identifier.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <returns>An entity.</returns>
        TEntity GetById(TIdentifier id);
        
        /// <summary>
        /// Adds a new entity.
        /// </summary>
        /// <param name="entity">The entity to add.</param>
        /// <returns>The added entity.</returns>
        TEntity Add(TEntity entity);

        /// <summary>
        /// Updates an existing entity.
        /// </summary>
        /// <param name="entity">The entity to update.</param>
        void Update(TEntity entity);

        /// <summary>
        /// Deletes an entity.
        /// </summary>
        /// <param name="entity">The entity to delete.</param>
        void Delete(TEntity entity);
    }
}
