using ALVATRO.ToolPattern.Caching.Strategies;

namespace ALVATRO.ToolPattern.Caching
{
    /// <summary>
    /// The Cache Manager is responsible for caching application data. Data stored in
    /// the cache is indexed using a key. Not only this, but each data item also has a set of pluggable
    /// <see cref="IExpirationStrategy"/> options that can be used in order to customize behavior of the expiration algorithm.
    /// </summary>
    /// <seealso cref="IExpirationStrategy"/>
    public interface ICacheManager
    {
        /// <summary>
        /// Adds an object to the cache.
        /// </summary>
        /// <remarks>
        /// The object is associated with the lookup key. If an object already exists in the cache for the given key, then
        /// the old object is replaced with the new object.
        /// </remarks>
        /// <para>The configured default expiration strategy is applied to this cached item.</para>
        /// <param name="key">The key or name by which the cached item can be retrieved.</param>
        /// <param name="value">The object to be stored in the cache.</param>
        void Add(string key, object value);

        /// <summary>
        /// Adds an object to the cache.
        /// </summary>
        /// <remarks>
        /// The object is associated with the lookup key. If an object already exists in the cache for the given key, then
        /// the old object is replaced with the new object.
        /// </remarks>
        /// <para>The configured default expiration strategy is applied to this cached item.</para>
        /// <param name="key">The key or name by which the cached item can be retrieved.</param>
        /// <param name="value">The object to be stored in the cache.</param>
        /// <param name="scavengingPriority">The priority for the cache to consider when scavenging.</param>
        void Add(string key, object value, ScavengingPriority scavengingPriority);

        /// <summary>
        /// Adds an object to the cache.
        /// </summary>
        /// <remarks>
        /// The object is associated with the lookup key. If an object already exists in the cache for the given key, then
        /// the old object is replaced with the new object.
        /// </remarks>
        /// <param name="key">The key or name by which the cached item can be retrieved.</param>
        /// <param name="value">The object to be stored in the cache.</param>
        /// <param name="expirationStrategy">The expiration strategy to be applied to this cache entry.</param>
        void Add(string key, object value, IExpirationStrategy expirationStrategy);

        /// <summary>
        /// Adds an object to the cache.
        /// </summary>
        /// <remarks>
        /// The object is associated with the lookup key. If an object already exists in the cache for the given key, then
        /// the old object is replaced with the new object.
        /// </remarks>
        /// <param name="key">The key or name by which the cached item can be retrieved.</param>
        /// <param name="value">The object to be stored in the cache.</param>
        /// <param name="scavengingPriority">The priority for the cache to consider when scavenging.</param>
        /// <param name="expirationStrategy">The expiration strategy to be applied to this cache entry.</param>
        void Add(string key, object value, ScavengingPriority scavengingPriority,
                        IExpirationStrategy expirationStrategy);

        /// <summary>
        /// Returns a value indicating if the cache contains an entry corresponding to the key
        /// </summary>
        /// <param name="key">A string containing the key in the cache store entry whose existence
        /// must be verified.</param>
        /// <returns>True if an entry with the specified key exists in the cache, false otherwise</returns>
        bool Contains(string key);

        /// <summary>
        /// Gets the data back out of the cache that is associated with this lookup key.        
        /// </summary>        
        /// <param name="key">The key to look up.</param>
        /// <returns>The item associated with the given key. If the key is not found, returns null.</returns>
        object GetData(string key);

        /// <summary>
        /// Removes an item from the in memory cache.
        /// </summary>        
        /// <param name="key">The key to remove.</param>
        void Remove(string key);
    }
}
