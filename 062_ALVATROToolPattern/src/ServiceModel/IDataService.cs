/*
 * Declares generic data access in which each call names both the entity type and its identifier
 * type, and the entity type must be a class implementing IEntity<TIdentifier>.
 */
using System.Collections.Generic;
using ALVATRO.ToolPattern.Data;

namespace ALVATRO.ToolPattern.ServiceModel
{
    public interface IDataService
    {
        IEnumerable<TData> GetAll<TData, TIdentifier>() where TData: class, IEntity<TIdentifier>;
        TData GetById<TData, TIdentifier>(TIdentifier id) where TData: class, IEntity<TIdentifier>;
        /// <summary>
        /// Add returns a TData, while Update and Delete return nothing.
        /// </summary>
        TData Add<TData, TIdentifier>(TData data) where TData: class, IEntity<TIdentifier>;
        void Update<TData, TIdentifier>(TData data) where TData: class, IEntity<TIdentifier>;
        void Delete<TData, TIdentifier>(TData data) where TData: class, IEntity<TIdentifier>;
    }
}
