using System;

namespace ALVATRO.ToolPattern.Caching.Strategies.Expirations
{
    /// <summary>
    /// Represents the strategy based on a time when a cache item expires.
    /// This is fixed in time.
    /// </summary>
    public class AbsoluteTime : IExpirationStrategy
    {
        /// <summary>
        /// This is held in UTC once constructed, matching the UTC now used by HasExpired.
        /// </summary>
        DateTime absoluteExpirationTime;

        /// <summary>
        /// Initializes an instance of the AbsoluteTime class with a fixed point in time
        /// where the cache item will expire.
        /// </summary>
        /// <param name="absoluteTime">The point in time where the cache item should expire.</param>
        public AbsoluteTime(DateTime absoluteTime)
        {
            // Any time not strictly in the future is rejected, compared in local time. The chained
            // constructors compute their target before this check, so AbsoluteTime(0),
            // TimeSpan.Zero and any negative offset throw here.
            if (absoluteTime <= DateTime.Now)
            {
                throw ExceptionBuilder.ArgumentOutOfRange("absoluteTime");
            }

            /* Ensure we only deal with UTC for the cache algorithms or we will mess up
             * if been used across time zones, so we convert the time here.
             */
            this.absoluteExpirationTime = absoluteTime.ToUniversalTime();
        }


        /// <summary>
        /// Initializes an instance of the AbsoluteTime class with a fixed point in time
        /// where the cache item will expire.
        /// </summary>
        /// <param name="timeFromNow">The <see cref="TimeSpan"/> from now when the cache item should expire.</param>
        public AbsoluteTime(TimeSpan timeFromNow)
            : this(DateTime.Now + timeFromNow)
        {
        }

        /// <summary>
        /// Initializes an instance of the AbsoluteTime class with a fixed point in time
        /// where the cache item will expire.
        /// </summary>
        /// <param name="secondsFromNow">The number of seconds from now when the cache item should expire.</param>
        public AbsoluteTime(int secondsFromNow)
            : this(DateTime.Now.AddSeconds(secondsFromNow))
        {
        }

        /// <summary>
        /// Returns a value indicating if the absolute time has passed and the cache item can be
        /// considered expired.
        /// </summary>
        /// <returns>True if the cache item expired; false otherwise.</returns>
        public bool HasExpired()
        {
            DateTime now = DateTime.Now;
            now = now.ToUniversalTime(); // operate in 'UTC'
            // Both sides are UTC ticks. The comparison is inclusive, so an entry set to expire at
            // 10:00:00 UTC counts as expired at exactly 10:00:00.
            return now.Ticks >= this.absoluteExpirationTime.Ticks;
        }

        /// <summary>
        /// Gets the absolute time when cache item expires.
        /// </summary>
        public DateTime AbsoluteExpirationTime
        {
            // This is returned in UTC, not in the caller's local time.
            get { return this.absoluteExpirationTime; }
        }

        /// <devdoc>
        /// <para>Notifies this clock that it is being owned by a given 
        /// cache item. During this call, the clock
        /// will initialize itself with defaults from the cache item.</para>
        /// </devdoc>
        /// <param name="owningCacheItem">
        ///    <para>
        ///       Provides the default initialization for the clock, and
        ///       represents the owner of this clock.
        ///    </para>
        /// </param>
        public void Initialize(ICacheItem owningCacheItem)
        {
            //nothing to do here for this implementation
        }

        /// <devdoc>
        /// <para>
        ///    Does nothing.
        /// </para>
        /// </devdoc>
        public void Notify()
        {
        }
    }
}
