using ALVATRO.ToolPattern.Caching.Strategies;

namespace ALVATRO.ToolPattern.Caching
{
    /// <summary>
    /// Defines a service for managing cache storage and cache data.
    /// </summary>
    public interface ICacheService
    {
        /// <summary>
        /// Adds and saves a key/value pair to the cache store.
        /// </summary>
        /// <param name="key">The key for the cache item.</param>
        /// <param name="value">The value to be cached for the key.</param>
        /// <param name="scavengingPriority">Priority for scavenging the item if the cache storage wants to reduce its size.</param>
        /// <param name="expirationStrategy">The 'logical additional envelope' that wraps the cached value and determines if
        /// the cached value is still valid or not.</param>
        void Add(string key, object value, ScavengingPriority scavengingPriority, IExpirationStrategy expirationStrategy);

        /// <summary>
        /// Returns a value indicating if the cache contains an entry corresponding to the key
        /// </summary>
        /// <param name="key">A string containing the key in the cache store entry whose existence
        /// must be verified.</param>
        /// <returns>True if an entry with the specified key exists in the cache, false otherwise</returns>
        bool Contains(string key);

        /// <summary>
        /// Loads from the cache store the cached value indexed by the provided key.
        /// </summary>
        /// <param name="key">The key corresponding to the item to retrieve.</param>
        /// <returns>The cached value indexed by <paramref name="key"/> or null if the key is not found.</returns>
        object GetData(string key);

        /// <summary>
        /// Removes from the cache a cached value based on its key.
        /// </summary>
        /// <param name="key">The key corresponding to the entry to remove.</param>
        void Remove(string key);
    }
}
