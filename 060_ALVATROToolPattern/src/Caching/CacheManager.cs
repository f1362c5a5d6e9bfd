using System;
using ALVATRO.ToolPattern.Caching.Strategies;

namespace ALVATRO.ToolPattern.Caching
{
    /// <summary>
    /// Default implementation of ICacheManager interface of Caching Application Block.
    /// </summary>
    public class CacheManager : ICacheManager
    {
        readonly ICacheService cacheService = null;
        readonly IIsolationStrategy isolationStrategy = null;

        /// <summary>
        /// These are used by the Add overloads that omit them. The same expiration strategy
        /// instance is handed to every such entry, so a stateful strategy such as AbsoluteTime
        /// gives all of them one shared expiry instant.
        /// </summary>
        readonly ScavengingPriority defaultScavengingPriority;
        readonly IExpirationStrategy defaultExpirationStrategy;

        /// <summary>
        /// Initializes an instance of the CacheManager class.
        /// </summary>
        /// <param name="cacheService">The ICacheService to use for saving cached data.</param>
        /// <param name="isolationStrategy">The key isolation strategy to use when modifying the cache.</param>
        /// <param name="defaultScavengingPriority">The default scavenging priority for cache entries.</param>
        /// <param name="defaultExpirationStrategy">The default expiration strategy for cache entries.</param>
        public CacheManager(
            ICacheService cacheService, IIsolationStrategy isolationStrategy, ScavengingPriority defaultScavengingPriority, IExpirationStrategy defaultExpirationStrategy)
        {
            // All three collaborators are checked before any field is assigned. The scavenging
            // priority is an enum and is taken as given.
            Requires.NotNull(isolationStrategy, "isolationStrategy");
            Requires.NotNull(defaultExpirationStrategy, "defaultExpirationStrategy");
            Requires.NotNull(cacheService, "cacheService");

            this.cacheService = cacheService;
            this.isolationStrategy = isolationStrategy;
            this.defaultScavengingPriority = defaultScavengingPriority;
            this.defaultExpirationStrategy = defaultExpirationStrategy;
        }

        #region ICacheManager Members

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
        public void Add(string key, object value)
        {
            // Every member maps the key through the isolation strategy before reaching the
            // service. A key stored by Add is found by Contains, GetData and Remove only because
            // they apply the same mapping.
            this.cacheService.Add(
                this.isolationStrategy.GetObjectKey(key), value, this.defaultScavengingPriority, this.defaultExpirationStrategy);
        }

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
        public void Add(string key, object value, ScavengingPriority scavengingPriority)
        {
            // The caller supplies only the priority here; expiry falls back to the shared default
            // strategy.
            this.cacheService.Add(
                this.isolationStrategy.GetObjectKey(key), value, scavengingPriority, this.defaultExpirationStrategy);
        }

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
        public void Add(string key, object value, IExpirationStrategy expirationStrategy)
        {
            // The caller supplies only the expiration strategy here; priority falls back to the
            // configured default.
            this.cacheService.Add(
                this.isolationStrategy.GetObjectKey(key), value, this.defaultScavengingPriority, expirationStrategy);
        }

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
        public void Add(string key, object value, ScavengingPriority scavengingPriority,
                        IExpirationStrategy expirationStrategy)
        {
            this.cacheService.Add(this.isolationStrategy.GetObjectKey(key), value, scavengingPriority,
                                     expirationStrategy);
        }

        /// <summary>
        /// Returns a value indicating if the cache contains an entry corresponding to the key
        /// </summary>
        /// <param name="key">A string containing the key in the cache store entry whose existence
        /// must be verified.</param>
        /// <returns>True if an entry with the specified key exists in the cache, false otherwise</returns>
        public bool Contains(string key)
        {
            // The answer is for the isolated key, not the raw key passed in.
            return this.cacheService.Contains(this.isolationStrategy.GetObjectKey(key));
        }

        /// <summary>
        /// Gets the data back out of the cache that is associated with this lookup key.        
        /// </summary>        
        /// <param name="key">The key to look up.</param>
        /// <returns>The item associated with the given key. If the key is not found, returns null.</returns>
        public object GetData(string key)
        {
            return this.cacheService.GetData(this.isolationStrategy.GetObjectKey(key));
        }

        /// <summary>
        /// Removes an item from the in memory cache.        
        /// </summary>        
        /// <param name="key">The key to remove.</param>
        public void Remove(string key)
        {
            // Pass the raw key here, as with Add, because the isolation strategy expands it before
            // removal.
            this.cacheService.Remove(this.isolationStrategy.GetObjectKey(key));
        }

        #endregion
    }
}
