using System;
using System.Threading;
using System.Collections.Generic;

namespace ALVATRO.ToolPattern.Data.Locks
{
    /// <summary>
    /// Lock manager class.
    /// </summary>
    internal class LockManagerReadWrite : LockManagerBase, ILockManager
    {
        /// <summary>
        /// Initializes a new instance of the LockManagerReadWrite class.
        /// </summary>
        internal LockManagerReadWrite(LockManagement lockManagement, bool enableTimeout) : base(lockManagement, enableTimeout) { }

        #region ILockManager
        
        /// <summary>
        /// Acquires a Read Lock to a Entity of type T.
        /// When the lock is acauired data-access should be possible by any connector.
        /// </summary>
        /// <typeparam name="T">The business entity type.</typeparam>
        /// <param name="entity">The business entity.</param>
        /// <param name="owner">The lock owner.</param>
        /// <param name="timeout">The lock timeout, in milliseconds, after which the lock will be automatically released.</param>
        /// <param name="notificationCallback">A delegate to be called when the lock for the requested Entity can be released by the (previous) owner.</param>
        /// <returns><strong>true</strong> if the lock was acquired, otherwise <strong>false</strong>.</returns>
        public bool AcquireReadLock<TEntityType, TIdentifier>(TEntityType entity, string owner, uint timeout, Action<object> notificationCallback) where TEntityType : class, IEntity<TIdentifier>
        {
            var acquired = false;
            try
            {
                syncLock.EnterWriteLock();

                var hasLock = this.lockStore.HasLock<TEntityType, TIdentifier>(entity);
                // Readers share. A read lock is granted while the entity is unlocked or only
                // read-locked, and it is refused only when a write lock is held. The check and the
                // add run in one write section, so a writer cannot get in between.
                if (hasLock == LockType.None || hasLock == LockType.Read)
                {
                    acquired = this.lockStore.AddLock<TEntityType, TIdentifier>(entity, owner, LockType.Read, timeout, DateTime.Now);
                }
                else if (notificationCallback != null)
                {
                    // A refused caller with a callback is registered as an observer for a read
                    // lock, and the store decides when to call it. Without a callback the caller
                    // just gets false and nothing is recorded.
                    this.lockStore.AddObserver(entity, LockType.Read, notificationCallback);
                }
            }
            finally
            {
                syncLock.ExitWriteLock();
            }
            return acquired;
        }

        /// <summary>
        /// Acquires a Read Lock to a collection of Entity of type T.
        /// When the lock is acauired data-access should be possible by any connector.
        /// </summary>
        /// <typeparam name="T">The business entity type.</typeparam>
        /// <param name="entities">The business entity collection.</param>
        /// <param name="owner">The lock owner.</param>
        /// <param name="timeout">The lock timeout, in milliseconds, after which the lock will be automatically released.</param>
        /// <param name="notificationCallback">A delegate to be called when the lock for any of the requested Entity's can be released by the (previous) owner.</param>
        /// <returns><strong>true</strong> if the lock was acquired, otherwise <strong>false</strong>.</returns>
        public bool AcquireReadLock<TEntityType, TIdentifier>(System.Collections.Generic.ICollection<TEntityType> entities, string owner, uint timeout, Action<object> notificationCallback) where TEntityType : class, IEntity<TIdentifier>
        {
            var acquired = false;
            try
            {
                syncLock.EnterWriteLock();
                var hasLock = this.lockStore.HasLock<TEntityType, TIdentifier>(entities);

                // The store reports one state for the whole set, so any write-locked item refuses
                // the whole collection and no item is locked.
                if (hasLock == LockType.None || hasLock == LockType.Read)
                {
                    foreach (var item in entities)
                    {
                        // Each item gets its own DateTime.Now stamp, unlike the write path, which
                        // shares one. This value is overwritten below, so the result reflects the
                        // set check only.
                        acquired = this.lockStore.AddLock<TEntityType, TIdentifier>(item, owner, LockType.Read, timeout, DateTime.Now);
                    }
                    acquired = true;
                }
                else if (notificationCallback != null)
                {
                    foreach (var item in entities)
                    {
                        // The same callback is registered against every item of the set, not only
                        // against the items that are locked.
                        this.lockStore.AddObserver(item, LockType.Read, notificationCallback);
                    }
                }
            }
            finally
            {
                syncLock.ExitWriteLock();
            }
            return acquired;
        }

        /// <summary>
        /// Acquires a Read Lock to an Entity type T that matches the criteria.
        /// The criteria will be stored so that Entity instances that match the criteria can't be modified by other connectors.
        /// </summary>
        /// <typeparam name="T">The business entity type.</typeparam>
        /// <param name="criteria">The criteria to select the entities that should be locked.</param>
        /// <param name="owner">The lock owner.</param>
        /// <param name="timeout">The lock timeout, in milliseconds, after which the lock will be automatically released.</param>
        /// <returns><strong>true</strong> if the lock was acquired, otherwise <strong>false</strong>.</returns>
        public bool AcquireReadLock<TEntityType, TIdentifier>(Predicate<TEntityType> criteria, string owner, uint timeout)
            where TEntityType : class, IEntity<TIdentifier>
        {
            var acquired = false;
            try
            {
                syncLock.EnterWriteLock();
                var hasLock = this.lockStore.HasLock<TEntityType, TIdentifier>(criteria);
                // Criteria locks share with existing read locks in the same way. There is no
                // callback here, so a refusal simply returns false.
                if (hasLock == LockType.None || hasLock == LockType.Read)
                {
                    acquired = this.lockStore.AddLock<TEntityType, TIdentifier>(criteria, owner, timeout, DateTime.Now);
                }
            }
            finally
            {
                syncLock.ExitWriteLock();
            }
            return acquired;
        }

        /// <summary>
        /// Acquires an exclusive Write Lock to an Entity of type T.
        /// When the lock is acauired data-access should be possible by any connector.
        /// </summary>
        /// <typeparam name="T">The business entity type.</typeparam>
        /// <param name="entity">The business entity.</param>
        /// <param name="owner">The lock owner.</param>
        /// <param name="timeout">The lock timeout, in milliseconds, after which the lock will be automatically released.</param>
        /// <param name="notificationCallback">A delegate to be called when the lock for the requested Entity can be released by the (previous) owner.</param>
        /// <returns><strong>true</strong> if the lock was acquired, otherwise <strong>false</strong>.</returns>
        public bool AcquireWriteLock<TEntityType, TIdentifier>(TEntityType entity, string owner, uint timeout, Action<object> notificationCallback) where TEntityType : class, IEntity<TIdentifier>
        {
            var acquired = false;
            try
            {
                syncLock.EnterWriteLock();
                // Writers are exclusive, so any existing lock, read or write, refuses the request.
                if (this.lockStore.HasLock<TEntityType, TIdentifier>(entity) == LockType.None)
                {
                    acquired = this.lockStore.AddLock<TEntityType, TIdentifier>(entity, owner, LockType.Write, timeout, DateTime.Now);
                }
                else if (notificationCallback != null)
                {
                    // Registers the caller as an observer for a write lock on the held entity.
                    this.lockStore.AddObserver(entity, LockType.Write, notificationCallback);
                }
            }
            finally
            {
                syncLock.ExitWriteLock();
            }
            return acquired;
        }

        /// <summary>
        /// Acquires an exclusive Write Lock to a collection of Entity of type T.
        /// When the lock is acauired data-access should be possible by any connector.
        /// </summary>
        /// <typeparam name="T">The business entity type.</typeparam>
        /// <param name="entities">The business entity collection.</param>
        /// <param name="owner">The lock owner.</param>
        /// <param name="timeout">The lock timeout, in milliseconds, after which the lock will be automatically released.</param>
        /// <param name="notificationCallback">A delegate to be called when the lock for any of the requested Entity's can be released by the (previous) owner.</param>
        /// <returns><strong>true</strong> if the lock was acquired, otherwise <strong>false</strong>.</returns>
        public bool AcquireWriteLock<TEntityType, TIdentifier>(System.Collections.Generic.ICollection<TEntityType> entities, string owner, uint timeout, Action<object> notificationCallback) where TEntityType : class, IEntity<TIdentifier>
        {
            var acquired = false;
            try
            {
                syncLock.EnterWriteLock();
                // All items must be unlocked, so a single read lock on any of them refuses the
                // whole set.
                if (this.lockStore.HasLock<TEntityType, TIdentifier>(entities) == LockType.None)
                {
                    // One shared timestamp, so every item of the set is dated identically.
                    var acquiredAt = DateTime.Now;
                    foreach (var item in entities)
                    {
                        this.lockStore.AddLock<TEntityType, TIdentifier>(item, owner, LockType.Write, timeout, acquiredAt);
                    }
                    // Reported after the loop; the results of the individual adds are not
                    // consulted.
                    acquired = true;
                }
                else if (notificationCallback != null)
                {
                    foreach (var item in entities)
                    {
                        this.lockStore.AddObserver(item, LockType.Write, notificationCallback);
                    }
                }
            }
            finally
            {
                syncLock.ExitWriteLock();
            }
            return acquired;
        }

        /// <summary>
        /// Releases a lock to an Entity type T.
        /// </summary>
        /// <typeparam name="T">The business entity type.</typeparam>
        /// <param name="entity">The business entity.</param>
        /// <param name="owner">The lock owner.</param>
        public void ReleaseLock<TEntityType, TIdentifier>(TEntityType entity, string owner) where TEntityType : class, IEntity<TIdentifier>
        {
            try
            {
                syncLock.EnterWriteLock();
                // Whether observers registered on this entity are called after the release is up
                // to the store.
                this.lockStore.ReleaseLock<TEntityType, TIdentifier>(entity, owner);
            }
            finally
            {
                syncLock.ExitWriteLock();
            }
        }

        /// <summary>
        /// Releases a lock to a collection of Entity of type T.
        /// </summary>
        /// <typeparam name="T">The business entity type.</typeparam>
        /// <param name="entities">The business entity.</param>
        /// <param name="owner">The lock owner.</param>
        public void ReleaseLock<TEntityType, TIdentifier>(System.Collections.Generic.ICollection<TEntityType> entities, string owner) where TEntityType : class, IEntity<TIdentifier>
        {
            try
            {
                syncLock.EnterWriteLock();
                // Released in one write section, so other callers never see the set partially
                // freed.
                foreach (var item in entities)
                {
                    this.lockStore.ReleaseLock<TEntityType, TIdentifier>(item, owner);
                }
            }
            finally
            {
                syncLock.ExitWriteLock();
            }
        }

        /// <summary>
        /// Releases a lock to an Entity type T that matches the criteria.
        /// </summary>
        /// <typeparam name="T">The business entity type.</typeparam>
        /// <param name="criteria">The criteria to select the entities that should be unlocked.</param>
        /// <param name="owner">The lock owner.</param>
        public void ReleaseLock<TEntityType, TIdentifier>(Predicate<TEntityType> criteria, string owner) where TEntityType : class, IEntity<TIdentifier>
        {
            try
            {
                syncLock.EnterWriteLock();
                this.lockStore.ReleaseLock<TEntityType, TIdentifier>(criteria, owner);
            }
            finally
            {
                syncLock.ExitWriteLock();
            }
        }

        /// <summary>
        /// Releases all locks that are owned by the specified owner.
        /// </summary>
        /// <param name="owner"></param>
        public void ReleaseLocks(string owner)
        {
            try
            {
                syncLock.EnterWriteLock();
                // Drops every lock this owner holds in one write section.
                this.lockStore.ReleaseLocks(owner);
            }
            finally
            {
                syncLock.ExitWriteLock();
            }
        }

        /// <summary>
        /// Releases all locks.
        /// </summary>
        public void ReleaseAllLocks()
        {
            try
            {
                syncLock.EnterWriteLock();
                // Clears locks of every owner at once.
                this.lockStore.ReleaseAllLocks();
            }
            finally
            {
                syncLock.ExitWriteLock();
            }
        }

        #endregion
    }
}
