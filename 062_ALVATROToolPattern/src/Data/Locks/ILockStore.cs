/*
 * Declares a lock store over entities that are classes implementing IEntity<TIdentifier>. Locks
 * can be checked, added and released per entity, per collection or per predicate, and carry an
 * owner, a timeout and a grant time.
 */
using System;
using System.Collections.Generic;

namespace ALVATRO.ToolPattern.Data.Locks
{
    /// <summary>
    /// Interface for a lock store.  Allows traversal of locks on individual objects, notifications regarding lock releases,
    /// management of lock information, etc.
    /// </summary>
    internal interface ILockStore
    {
        void Initialize();
        LockType HasLock<TEntityType, TIdentifier>(TEntityType entity) where TEntityType : class, IEntity<TIdentifier>;
        LockType HasLock<TEntityType, TIdentifier>(ICollection<TEntityType> entities) where TEntityType : class, IEntity<TIdentifier>;
        LockType HasLock<TEntityType, TIdentifier>(Predicate<TEntityType> criteria) where TEntityType : class, IEntity<TIdentifier>;
        /// <summary>
        /// The timeout is an unsigned 32-bit value, so it cannot be negative, and the caller
        /// supplies the grant time.
        /// </summary>
        bool AddLock<TEntityType, TIdentifier>(TEntityType entity, string owner, LockType lockType, UInt32 timeout, DateTime lockGrantedTime) where TEntityType : class, IEntity<TIdentifier>;
        /// <summary>
        /// Unlike the single-entity overload, this predicate overload takes no LockType argument.
        /// </summary>
        bool AddLock<TEntityType, TIdentifier>(Predicate<TEntityType> criteria, string owner, UInt32 timeout, DateTime lockGrantedTime) where TEntityType : class, IEntity<TIdentifier>;
        /// <summary>
        /// This member is untyped: observers register on a plain object, and the callback receives
        /// an object.
        /// </summary>
        void AddObserver(object entity, LockType lockType, Action<object> notificationCallback);
        void ReleaseLock<TEntityType, TIdentifier>(TEntityType entity, string owner) where TEntityType : class, IEntity<TIdentifier>;
        void ReleaseLock<TEntityType, TIdentifier>(Predicate<TEntityType> criteria, string owner) where TEntityType : class, IEntity<TIdentifier>;
        void ReleaseLocks(string owner);
        void ReleaseAllLocks();
        /// <summary>
        /// Expired entity locks and expired criteria locks are released by separate calls.
        /// </summary>
        void ReleaseExpiredEntities();
        void ReleaseExpiredCriterias();
        ICollection<LockDetails> GetLockDetails<TEntityType, TIdentifier>(TEntityType entity) where TEntityType : class, IEntity<TIdentifier>;
    }
}
