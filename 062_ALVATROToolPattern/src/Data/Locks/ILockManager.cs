using System;
using System.Collections.Generic;

namespace ALVATRO.ToolPattern.Data.Locks
{
    /// <summary>
    /// Internal contract for entity locks keyed by an owner string. The same owner value must be
    /// passed to release what it acquired, and ReleaseLocks(owner) drops everything held by that
    /// owner. Timeouts are unsigned seconds, so a negative timeout cannot be expressed. Acquire
    /// methods report failure through their bool result rather than by throwing. For the collection
    /// overloads, the notification callback may fire when a lock on any one of the entities is
    /// stolen. The predicate overload of AcquireReadLock takes no callback, so its holder gets no
    /// notice of a stolen lock. Initialize is meant to be called before any lock is taken.
    /// ReleaseAllLocks ignores ownership and frees every lock held.
    /// </summary>
    internal interface ILockManager
    {
        /// <summary>
        /// Initializes the lock manager internal state
        /// </summary>
        void Initialize();

        /// <summary>
        /// Locks the element provided for reading
        /// </summary>
        /// <param name="entity">the entity to lock</param>
        /// <param name="owner">the string identifying the lock owner</param>
        /// <param name="timeout">the timeout (in seconds) to apply to the lock</param>
        /// <param name="notificationCallback">the callback called when the lock is stolen</param>
        bool AcquireReadLock<TEntityType, TIdentifier>(TEntityType entity, string owner, UInt32 timeout, Action<object> notificationCallback) where TEntityType : class, IEntity<TIdentifier>;

        /// <summary>
        /// Locks the elements provided for reading
        /// </summary>
        /// <param name="entities">the entities to lock</param>
        /// <param name="owner">the string identifying the lock owner</param>
        /// <param name="timeout">the timeout (in seconds) to apply to the locks</param>
        /// <param name="notificationCallback">the callback called when a lock is stolen on one or many entities</param>
        bool AcquireReadLock<TEntityType, TIdentifier>(ICollection<TEntityType> entities, string owner, UInt32 timeout, Action<object> notificationCallback) where TEntityType : class, IEntity<TIdentifier>;

        /// <summary>
        /// Locks the element matching a given criteria for reading
        /// </summary>
        /// <param name="criteria">the predicate to use to filter entities</param>
        /// <param name="owner">the string identifying the lock owner</param>
        /// <param name="timeout">the timeout (in seconds) to apply to the locks</param>
        bool AcquireReadLock<TEntityType,TIdentifier>(Predicate<TEntityType> criteria, string owner, UInt32 timeout) where TEntityType : class, IEntity<TIdentifier>;

        /// <summary>
        /// Locks the element provided for writing
        /// </summary>
        /// <param name="entity">the entity to lock</param>
        /// <param name="owner">the string identifying the lock owner</param>
        /// <param name="timeout">the timeout (in seconds) to apply to the lock</param>
        /// <param name="notificationCallback">the callback called when the lock is stolen</param>
        bool AcquireWriteLock<TEntityType, TIdentifier>(TEntityType entity, string owner, UInt32 timeout, Action<object> notificationCallback) where TEntityType : class, IEntity<TIdentifier>;

        /// <summary>
        /// Locks the elements provided for writing
        /// </summary>
        /// <param name="entities">the entities to lock</param>
        /// <param name="owner">the string identifying the lock owner</param>
        /// <param name="timeout">the timeout (in seconds) to apply to the locks</param>
        /// <param name="notificationCallback">the callback called when a lock is stolen on one or many entities</param>
        bool AcquireWriteLock<TEntityType,TIdentifier>(ICollection<TEntityType> entities, string owner, UInt32 timeout, Action<object> notificationCallback) where TEntityType : class, IEntity<TIdentifier>;

        /// <summary>
        /// Releases a lock on the element provided
        /// </summary>
        /// <param name="entity">the entity to release</param>
        /// <param name="owner">the string identifying the lock owner</param>
        void ReleaseLock<TEntityType, TIdentifier>(TEntityType entity, string owner) where TEntityType : class, IEntity<TIdentifier>;

        /// <summary>
        /// Releases a lock on the elements provided
        /// </summary>
        /// <param name="entities">the entities to release</param>
        /// <param name="owner">the string identifying the lock owner</param>
        void ReleaseLock<TEntityType,TIdentifier>(ICollection<TEntityType> entities, string owner) where TEntityType : class, IEntity<TIdentifier>;

        /// <summary>
        /// Releases the ownership of the element matching a given criteria
        /// </summary>
        /// <param name="criteria">the predicate to use to filter entities</param>
        /// <param name="owner">the string identifying the lock owner</param>
        void ReleaseLock<TEntityType, TIdentifier>(Predicate<TEntityType> criteria, string owner) where TEntityType : class, IEntity<TIdentifier>;

        /// <summary>
        /// Releases the ownership of all elements obtained by the given owner
        /// </summary>
        /// <param name="owner">the string identifying the lock owner</param>
        void ReleaseLocks(string owner);

        /// <summary>
        /// Releases the ownership of all elements
        /// </summary>
        void ReleaseAllLocks();

        /// <summary>
        /// Get lock details on an entity
        /// </summary>
        /// <param name="entity">Entity to inspect the state</param>
        /// <returns>The lock details for the entity</returns>
        ICollection<LockDetails> GetLockDetails<TEntityType, TIdentifier>(TEntityType entity) where TEntityType : class, IEntity<TIdentifier>;
    }
}
