using System;
using System.Threading;
using System.Collections.Generic;

namespace ALVATRO.ToolPattern.Data.Locks
{
    /// <summary>
    /// Lock manager class.
    /// All locks are exclusive.
    /// </summary>
    internal class LockManagerExclusive : LockManagerBase, ILockManager
    {
        /// <summary>
        /// Initializes a new instance of the LockManagerExclusive class.
        /// </summary>
        internal LockManagerExclusive(LockManagement lockManagement, bool enableTimeout) : base(lockManagement, enableTimeout) { }

        #region ILockManager

        /// <summary>
        /// Acquires a Read Lock to a Entity of type T.
        /// When the lock is acauired data-access should be possible by any connector.
        /// </summary>
        /// <typeparam name="T">The business entity type.</typeparam>
        /// <param name="entity">The business entity.</param>
        /// <param name="owner">The lock owner.</param>
        /// <param name="timeout">The lock timeout, in milliseconds, after which the lock will be automatically released.</param>
        /// <param name="notificationCallback">A delegate to be called when the lock for the requested Entity can be downgraded in order to entitle the caller to an exclusive lock upgrade.</param>
        /// <returns><strong>true</strong> if the lock was acquired, otherwise <strong>false</strong>.</returns>
        public bool AcquireReadLock<TEntityType, TIdentifier>(TEntityType entity, string owner, uint timeout, Action<object> notificationCallback) where TEntityType : class, IEntity<TIdentifier>
        {
            var acquired = false;
            try
            {
                syncLock.EnterWriteLock();
                // Every kind of lock here requires the entity to be fully unlocked, so two read
                // locks exclude each other just as write locks do. The check and the add run in
                // the same write section, so no other caller can lock the entity in between.
                if (this.lockStore.HasLock<TEntityType, TIdentifier>(entity) == LockType.None)
                {
                    // DateTime.Now is read inside the write section, so the recorded time is when
                    // the lock was granted, not when the call started waiting for the section.
                    acquired = this.lockStore.AddLock<TEntityType, TIdentifier>(entity, owner, LockType.Read, timeout, DateTime.Now);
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
        /// <param name="notificationCallback">A delegate to be called when the lock for any of the requested Entity's can be downgraded in order to entitle the caller to an exclusive lock upgrade.</param>
        /// <returns><strong>true</strong> if the lock was acquired, otherwise <strong>false</strong>.</returns>
        public bool AcquireReadLock<TEntityType, TIdentifier>(System.Collections.Generic.ICollection<TEntityType> entities, string owner, uint timeout, Action<object> notificationCallback) where TEntityType : class, IEntity<TIdentifier>
        {
            var acquired = false;
            try
            {
                syncLock.EnterWriteLock();
                // The store answers for the whole set at once, so one locked item refuses the
                // entire collection and no item is added.
                if (this.lockStore.HasLock<TEntityType, TIdentifier>(entities) == LockType.None)
                {
                    acquired = true;
                    // One timestamp is shared by all items, so every lock of the set is dated
                    // identically.
                    var acquiredAt = DateTime.Now;

                    foreach (var item in entities)
                    {
                        acquired = this.lockStore.AddLock<TEntityType, TIdentifier>(item, owner, LockType.Read, timeout, acquiredAt);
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
                // Whether a predicate conflicts with existing locks is decided by the store. This
                // manager only requires the store to report Unlocked.
                if (this.lockStore.HasLock<TEntityType, TIdentifier>(criteria) == LockType.None)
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
        /// Acquires a exclusive Write Lock to an Entity of type T.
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
                // This is the same condition as the read path. The lock type only changes what the
                // store records.
                if (this.lockStore.HasLock<TEntityType, TIdentifier>(entity) == LockType.None)
                {
                    acquired = this.lockStore.AddLock<TEntityType, TIdentifier>(entity, owner, LockType.Write, timeout, DateTime.Now);
                }
            }
            finally
            {
                syncLock.ExitWriteLock();
            }
            return acquired;
        }

        /// <summary>
        /// Acquires a Write Lock to a collection of Entity of type T.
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
                if (this.lockStore.HasLock<TEntityType, TIdentifier>(entities) == LockType.None)
                {
                    // Once the set check passes the call reports success; the results of the
                    // individual adds are not consulted.
                    acquired = true;
                    var acquiredAt = DateTime.Now;

                    foreach (var item in entities)
                    {
                        this.lockStore.AddLock<TEntityType, TIdentifier>(item, owner, LockType.Write, timeout, acquiredAt);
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
                this.lockStore.ReleaseLock<TEntityType, TIdentifier>(entity, owner);
            }
            finally
            {
                syncLock.ExitWriteLock();
            }
        }

        /// <summary>
        /// Releases a collection of locks to a Entity of type T.
        /// </summary>
        /// <typeparam name="T">The business entity type.</typeparam>
        /// <param name="entities">The business entity.</param>
        /// <param name="owner">The lock owner.</param>
        public void ReleaseLock<TEntityType, TIdentifier>(System.Collections.Generic.ICollection<TEntityType> entities, string owner) where TEntityType : class, IEntity<TIdentifier>
        {
            try
            {
                syncLock.EnterWriteLock();
                // All items are released inside one write section, so other callers never see part
                // of the set still locked.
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
                // The store decides which locks the predicate matches. This method only serializes
                // the call.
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
                // Drops every lock recorded for this owner in one write section.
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
                // Clears the store for all owners in one step.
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
