using System.Collections.Generic;
using ALVATRO.ToolPattern.Data;
using ALVATRO.ToolPattern.Data.Specification;

namespace ALVATRO.ToolPattern.ServiceModel
{	
	/// <summary>
	/// Basic data access/services interface
	/// </summary>
    public abstract class DataServiceBase : ServiceBase, IDataService
    {
        /// <summary>
        /// Gets all the entities of a certain type
        /// </summary>
        public abstract IEnumerable<TData> GetAll<TData, TIdentifier>() where TData : class, IEntity<TIdentifier>;


		/// <summary>
		/// Gets the entity by its identifier
		/// </summary>
        public abstract TData GetById<TData, TIdentifier>(TIdentifier id) where TData :  class, IEntity<TIdentifier>;
        
		
		/// <summary>
        /// Adds the specified entity
        /// </summary>
        public abstract TData Add<TData, TIdentifier>(TData data) where TData : class, IEntity<TIdentifier>;
        
        
        /// <summary>
        /// Updates the specified entity
        /// </summary>
        public abstract void Update<TData, TIdentifier>(TData data) where TData : class, IEntity<TIdentifier>;

        /// <summary>
        /// Deletes the specified entity
        /// </summary>
        public abstract void Delete<TData, TIdentifier>(TData data) where TData : class, IEntity<TIdentifier>;

        /// <summary>
        /// Gets entities filtered by a specification
        /// </summary>
        protected abstract IEnumerable<TData> GetBySpecification<TData, TIdentifier>(Specification<TData> specification) where TData : class, IEntity<TIdentifier>;

    }
}
