using ALVATRO.ToolPattern;

namespace ALVATRO.ToolPattern.Data.Locks
{
    using System;
    using System.Collections.Generic;
    using System.Threading;

    /// <summary>
    /// Static front end over one shared ILockManager. Initialize must run before any lock or
    /// release call, and Uninitialize returns the class to its uninitialized state.
    /// </summary>
    public static class LockManager
    {
        #region Static Members

        private static ILockManager lockManager;
        private static bool initialized;

        /// <summary>
        /// Defaults give the SharedExclusive strategy, Standalone management and timeouts turned
        /// on.
        /// </summary>
        public static void Initialize(LockingStrategy lockingStrategy = LockingStrategy.SharedExclusive,
            LockManagement lockManagement = LockManagement.Standalone, bool enableTimeout = true)
        {
            // The lock is entered inside try so that ExitWriteLock in finally always pairs with
            // it.
            try
            {
                // Every write of lockManager and initialized happens under this write lock, so
                // concurrent Initialize, Uninitialize and CheckInitialized calls see a consistent
                // pair of fields.
                syncLock.EnterWriteLock();

                // The strategy is chosen only on the first call; later calls keep the existing
                // manager and ignore the strategy, management and timeout arguments.
                if (!initialized)
                {
                    // Any strategy other than SharedExclusive falls through to the read/write
                    // manager.
                    if (lockingStrategy == LockingStrategy.SharedExclusive)
                    {
                        lockManager = new LockManagerExclusive(lockManagement, enableTimeout);
                    }
                    else
                    {
                        lockManager = new LockManagerReadWrite(lockManagement, enableTimeout);
                    }
                }

                // This runs on every call, including repeat calls on an instance that is already
                // set up, so the implementation's Initialize is invoked once per call to this
                // method.
                lockManager.Initialize();

                // The flag is set only after the manager's own Initialize returns; if that throws,
                // the flag stays false and every later locking call fails in CheckInitialized.
                initialized = true;
            }
            finally
            {
                syncLock.ExitWriteLock();
            }
        }

        #endregion


        #region Static members - Locking and Unlocking Actions

        /// <summary>
        /// This method will acquire a read lock for the Entity passed as parameter.
        /// A read lock prevents another user or process from obtaining a write lock on this row. To
        /// obtain an Update lock for the record the calling process must release this lock first.
        /// </summary>
        /// <param name="entity">The entity we wish to acquire a exclusive/shared read lock on</param>
        /// <param name="owner"></param>
        /// <param name="timeout">The time (in seconds) we want to try to acquire this lock for</param>
        /// <param name="notificationCallback">A Callback method to notify the client when the lock is about to expire</param>
        /// <returns>True if the lock was acquired, False otherwise</returns>
        public static bool AcquireReadLock<TEntityType, TIdentifier>(TEntityType entity, string owner, uint timeout = 0,
            Action<object> notificationCallback = null) where TEntityType : class, IEntity<TIdentifier>
        {
            // Only the entity is checked; owner is passed on as given, including null or empty.
            Requires.NotNull(entity, "entity");
            CheckInitialized();

            return lockManager.AcquireReadLock<TEntityType, TIdentifier>(entity, owner, timeout, notificationCallback);
        }


        /// <summary>
        /// This method will acquire a read lock for the Entities passed as parameters.
        /// A read lock prevents another user or process from obtaining a write lock on this row. To
        /// obtain an Update lock for the record the calling process must release this lock first.
        /// </summary>
        /// <param name="entities">The entities we wish to acquire a exclusive/shared read lock on</param>
        /// <param name="owner"></param>
        /// <param name="timeout">The time (in seconds) we want to try to acquire this lock for</param>
        /// <param name="notificationCallback">A Callback method to notify the client when the lock is about to expire</param>
        /// <returns>True if the lock was acquired, False otherwise</returns>
        public static bool AcquireReadLock<TEntityType, TIdentifier>(ICollection<TEntityType> entities, string owner, uint timeout = 0,
            Action<object> notificationCallback = null) where TEntityType : class, IEntity<TIdentifier>
        {
            // An empty collection passes this check and is forwarded as is.
            Requires.NotNull(entities, "entities");
            CheckInitialized();

            return lockManager.AcquireReadLock<TEntityType, TIdentifier>(entities, owner, timeout, notificationCallback);
        }

        /// <summary>
        /// This method will acquire a read lock for the Entity passed as parameter.
        /// A read lock prevents another user or process from obtaining a write lock on this row. To
        /// obtain an Update lock for the record the calling process must release this lock first.
        /// </summary>
        /// <param name="criteria">The entity we wish to acquire a exclusive/shared read lock on</param>
        /// <param name="owner">The owner of the lock</param>
        /// <param name="timeout">The time (in seconds) we want to try to acquire this lock for</param>
        /// <returns>True if the lock was acquired, False otherwise</returns>
        public static bool AcquireReadLock<TEntityType, TIdentifier>(Predicate<TEntityType> criteria, string owner, uint timeout = 0) where TEntityType : class, IEntity<TIdentifier>
        {
            // The criteria overload takes no notification callback, unlike the single and
            // collection overloads.
            Requires.NotNull(criteria, "criteria");
            CheckInitialized();

            return lockManager.AcquireReadLock<TEntityType, TIdentifier>(criteria, owner, timeout);
        }

        /// <summary>
        /// Acquire an Update lock for the Entity passed as parameter.
        /// An update lock prevents another user or process from obtaining a write lock on this row. To
        /// obtain an Write lock for the record the calling process must release this lock first.
        /// </summary>
        /// <param name="entity">the entity we want to acquire a lock for</param>
        /// <param name="owner"></param>
        /// <param name="timeout">The time (in seconds) we want to try to acquire this lock for</param>
        /// <param name="notificationCallback">A Callback method to notify the client when the lock is about to expire</param>
        /// <returns>True if the lock was acquired, False otherwise</returns>
        public static bool AcquireWriteLock<TEntityType, TIdentifier>(TEntityType entity, string owner, uint timeout = 0,
            Action<object> notificationCallback = null) where TEntityType : class, IEntity<TIdentifier>
        {
            Requires.NotNull(entity, "entity");
            CheckInitialized();

            return lockManager.AcquireWriteLock<TEntityType, TIdentifier>(entity, owner, timeout, notificationCallback);
        }


        /// <summary>
        /// Acquire an Update lock for the Entities passed as parameter.
        /// An update lock prevents another user or process from obtaining a write lock on this row. To
        /// obtain an Write lock for the record the calling process must release this lock first.
        /// </summary>
        /// <param name="entities">the entities we want to acquire a lock for</param>
        /// <param name="owner"></param>
        /// <param name="timeout">The time (in seconds) we want to try to acquire this lock for</param>
        /// <param name="notificationCallback">A Callback method to notify the client when the lock is about to expire</param>
        /// <returns>True if the lock was acquired, False otherwise</returns>
        public static bool AcquireWriteLock<TEntityType, TIdentifier>(ICollection<TEntityType> entities, string owner, uint timeout = 0,
            Action<object> notificationCallback = null) where TEntityType : class, IEntity<TIdentifier>
        {
            Requires.NotNull(entities, "entities");
            CheckInitialized();

            return lockManager.AcquireWriteLock<TEntityType, TIdentifier>(entities, owner, timeout, notificationCallback);
        }

        /// <summary>
        /// Release the entity passed as parameter
        /// </summary>
        /// <param name="entity">The entity we want to release the lock for</param>
        /// <param name="owner"></param>
        public static void ReleaseLock<TEntityType, TIdentifier>(TEntityType entity, string owner) where TEntityType : class, IEntity<TIdentifier>
        {
            Requires.NotNull(entity, "entity");
            CheckInitialized();

            lockManager.ReleaseLock<TEntityType, TIdentifier>(entity, owner);
        }

        /// <summary>
        /// Release all locks
        /// </summary>
        /// <param name="entities">The entities we want to release the lock for</param>
        /// <param name="owner"></param>
        public static void ReleaseLock<TEntityType, TIdentifier>(ICollection<TEntityType> entities, string owner) where TEntityType : class, IEntity<TIdentifier>
        {
            Requires.NotNull(entities, "entities");
            CheckInitialized();

            lockManager.ReleaseLock<TEntityType, TIdentifier>(entities, owner);
        }

        /// <summary>
        /// Release all locks
        /// </summary>
        /// <param name="criteria">The criteria we want to release the lock for</param>
        /// <param name="owner"></param>
        public static void ReleaseLock<TEntityType, TIdentifier>(Predicate<TEntityType> criteria, string owner) where TEntityType : class, IEntity<TIdentifier>
        {
            Requires.NotNull(criteria, "criteria");
            CheckInitialized();

            lockManager.ReleaseLock<TEntityType, TIdentifier>(criteria, owner);
        }

        /// <summary>
        /// This method will release all locks owned by the owner that are passed as parameter.
        /// </summary>
        /// <param name="owner"></param>
        public static void ReleaseLocks(string owner)
        {
            // owner is not checked here; null or empty values go straight to the manager.
            CheckInitialized();
            lockManager.ReleaseLocks(owner);
        }

        /// <summary>
        /// This method will release all locks.
        /// </summary>
        public static void ReleaseAllLocks()
        {
            // This frees locks of every owner, not just the caller's.
            CheckInitialized();
            lockManager.ReleaseAllLocks();
        }

        #endregion


        #region Static Members - Lock Information

        public static ICollection<LockDetails> GetLockDetails<TEntityType, TIdentifier>(TEntityType entity) where TEntityType : class, IEntity<TIdentifier>
        {
            // There is no CheckInitialized here, so calling this before Initialize or after
            // Uninitialize fails on the null field rather than raising the configuration message;
            // entity is not checked for null either.
            return lockManager.GetLockDetails<TEntityType, TIdentifier>(entity);
        }

        #endregion


        #region Static Members - Events

        /// <summary>
        /// This is a public field, not an event, so any caller can replace or clear the handler
        /// list.
        /// </summary>
        public static EventHandler<LockExpiredEventArgs> LockExpired;

        #endregion


        #region Static Members - Uninitialize


        public static void Uninitialize()
        {
            try
            {
                syncLock.EnterWriteLock();

                // If Initialize was never called, lockManager is null here and this call throws
                // before the fields are reset; the finally block still frees syncLock.
                lockManager.ReleaseAllLocks();

                // Clearing the instance lets the next Initialize pick a new strategy, because the
                // initialized check there passes again.
                lockManager = null;
                initialized = false;
            }
            finally
            {
                syncLock.ExitWriteLock();
            }
        }

        #endregion


        #region Static members - Helper methods

        private static void CheckInitialized()
        {
            try
            {
                // A write lock is taken even for this read of the flag, so every locking call is
                // serialized at this point; the check and the later call on lockManager are not
                // atomic.
                syncLock.EnterWriteLock();

                if (!initialized)
                {
                    // Thrown on any locking or release call made before Initialize or after
                    // Uninitialize.
                    throw new Exception(Messages.LockManagerInvalidConfiguration);
                }
            }
            finally
            {
                syncLock.ExitWriteLock();
            }
        }

        #endregion

        #region Static members - Fields

        // Used to support parrallel testing.
        private static ReaderWriterLockSlim syncLock = new ReaderWriterLockSlim();

        #endregion
    }
}
