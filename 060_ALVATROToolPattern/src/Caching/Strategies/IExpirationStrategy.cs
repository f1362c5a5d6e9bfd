namespace ALVATRO.ToolPattern.Caching.Strategies
{
    /// <summary>
    /// Defines a cache expiration strategy. It handles both notifications and expiration:
    /// upon destruction of the item the implementor is notified so that any resources may be released,
    /// and expiration is checked by the owning cached item.
    /// </summary>
    public interface IExpirationStrategy
    {
        /// <summary>
        /// Used to determine if the clock's time is up.
        /// </summary>
        /// <returns>
        /// Whether the clock considers the cached item to be expired.
        /// </returns>
        bool HasExpired();

        /// <summary>
        /// Notifies this clock that it is being owned by a given
        /// cache item.  During this call, the clock
        /// will initialize itself with defaults from the cache item.
        /// </summary>
        /// <param name="owningCacheItem">
        /// <para>Provides the default initialization for the clock, and
        /// represents the owner of this clock.</para>
        /// </param>
        void Initialize(ICacheItem owningCacheItem);

        /// <summary>
        /// Notifies the clock that it is about to be destroyed in a way
        /// that it should release any resources it may be holding onto.
        /// </summary>
        void Notify();
    }
}
