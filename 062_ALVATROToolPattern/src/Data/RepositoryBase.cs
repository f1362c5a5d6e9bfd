using System;
using System.Collections.Generic;
using ALVATRO.ToolPattern.Data.Specification;

namespace ALVATRO.ToolPattern.Data
{
    /// <summary>
    /// Base of the repositories: declares the data access members and raises the change events for
    /// the derived repositories.
    /// </summary>
    /// <typeparam name="TEntity">The entity type.</typeparam>
    /// <typeparam name="TIdentifier">The type of the entity identifier.</typeparam>
    public abstract class RepositoryBase<TEntity, TIdentifier> : IRepository<TEntity, TIdentifier>
        where TEntity : class, IEntity<TIdentifier>
    {
        /// <summary>
        /// Raised before an entity of the repository changes.
        /// </summary>
        public event EventHandler<RepositoryChangeEventArgs> RepositoryChanging;

        /// <summary>
        /// Raised after an entity of the repository has changed.
        /// </summary>
        public event EventHandler<RepositoryChangeEventArgs> RepositoryChanged;

        public abstract IEnumerable<TEntity> GetAll(FilterType filterType = FilterType.FilterCommitted);

        public abstract IEnumerable<TEntity> GetBySpecification(Specification<TEntity> specification, FilterType filterType = FilterType.FilterCommitted);

        public abstract TEntity GetById(TIdentifier id);

        public abstract TEntity Add(TEntity entity);

        public abstract void Update(TEntity entity);

        public abstract void Delete(TEntity entity);

        /// <summary>
        /// Raises <see cref="RepositoryChanging"/>.
        /// </summary>
        protected virtual void OnRepositoryChanging(RepositoryChangeType changeType, TEntity entity)
        {
            var handler = this.RepositoryChanging;
            if (handler != null)
            {
                handler(this, new RepositoryChangeEventArgs(changeType, entity));
            }
        }

        /// <summary>
        /// Raises <see cref="RepositoryChanged"/>.
        /// </summary>
        protected virtual void OnRepositoryChanged(RepositoryChangeType changeType, TEntity entity)
        {
            var handler = this.RepositoryChanged;
            if (handler != null)
            {
                handler(this, new RepositoryChangeEventArgs(changeType, entity));
            }
        }
    }
}
