using System;

namespace ALVATRO.ToolPattern.Data
{
    /// <summary>
    /// Describes a repository context that is linked to some form of 
    /// unit of work that contains all the data that has been changed
    /// within the current context.
    /// </summary>
    public interface IRepositoryContext : IUnitOfWork, IDisposable
    {
        /// <summary>
        /// Retrieves the repository.
        /// </summary>
        /// <typeparam name="TEntity">The type of entity to work with.</typeparam>
        /// <typeparam name="TIdentifier">The type of identifier for the entity to work with.</typeparam>
        /// <returns>The repository for the entity using the identifier.</returns>
        IRepository<TEntity, TIdentifier> GetRepository<TEntity, TIdentifier>() where TEntity : class, IEntity<TIdentifier>;
    }
}
