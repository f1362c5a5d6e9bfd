using System;
using System.Collections.Generic;
using System.Threading;
using System.Timers;
using Timer = System.Timers.Timer;

namespace ALVATRO.ToolPattern.Data.Locks
{
    /// <summary>
    /// Lock manager base class.
    /// </summary>
    internal abstract class LockManagerBase : IDisposable
    {
        // Constants
        private const int LockCollectionStarted = 1;
        private const int LockCollectionCompleted = 0;

        // Variables
        protected ILockStore lockStore;
        private bool initialized;
        /// <summary>
        /// Held as an int rather than a bool so Interlocked can switch it atomically; 1 means a
        /// collection pass is running, 0 means none.
        /// </summary>
        private int lockCollectionInProgress;
        private Timer lockCollectorTimer;
        private LockManagement lockManagement;
        private bool enableTimeout;

        /// <summary>
        /// Timer interval in which long waiting locks and criterias are released.
        /// </summary>
        internal static int LockCollectorTimeInterval = 5000;

        /// <summary>
        /// Every public operation takes this in write mode, so only one thread at a time touches
        /// the store. It uses the default no-recursion policy, so code running under it must not
        /// call back into the manager on the same thread.
        /// </summary>
        protected ReaderWriterLockSlim syncLock = new ReaderWriterLockSlim();

        /// <summary>
        /// Initializes a new instance of the LockManagerBase class.
        /// </summary>
        /// <param name="lockManagement">Lock management.</param>
        /// <param name="enableTimeout">Enable timeout</param>
        internal LockManagerBase(LockManagement lockManagement, bool enableTimeout)
        {
            this.lockManagement = lockManagement;
            this.enableTimeout = enableTimeout;
        }

        /// <summary>
        /// Initialises the configured locking strategy.
        /// </summary>
        public void Initialize()
        {
            try
            {
                syncLock.EnterWriteLock();
                // Repeated calls do nothing. The early return still passes through the finally
                // block, which releases the lock.
                if (this.initialized)
                {
                    return;
                }
                if (this.lockManagement == LockManagement.Standalone)
                {
                    this.lockStore = new LockStoreInMemory();
                }
                else
                {
                    throw new NotSupportedException(ALVATRO.ToolPattern.Messages.NotSupported);
                }
                this.lockStore.Initialize();

                // Without timeouts no timer is created, so expired entries stay in the store until
                // they are released explicitly.
                if (enableTimeout)
                {
                    this.lockCollectorTimer = new Timer();
                    this.lockCollectorTimer.Elapsed += new ElapsedEventHandler(this.LockCollectorTimerElapsed);
                    // The static interval is read only here, so changing it affects only managers
                    // initialized afterwards. The default of 5000 means one pass every 5 seconds.
                    this.lockCollectorTimer.Interval = LockManagerBase.LockCollectorTimeInterval;
                    this.lockCollectorTimer.Enabled = true;
                }
                this.initialized = true;
            }
            finally
            {
                syncLock.ExitWriteLock();
            }
        }

        /// <summary>
        /// Lock collector timer.
        /// It executes at every collector interval and asks the store to release all expired locks and criterias.
        /// </summary>
        private void LockCollectorTimerElapsed(object sender, ElapsedEventArgs e)
        {
            // System.Timers raises Elapsed on pool threads, and ticks can overlap when a pass
            // outlasts the interval. A tick that finds a pass already running skips it instead of
            // queuing on the lock.
            if (Interlocked.CompareExchange(ref this.lockCollectionInProgress, LockCollectionStarted, LockCollectionCompleted) == LockCollectionStarted)
            {
                return;
            }

            try
            {
                syncLock.EnterWriteLock();

                this.lockStore.ReleaseExpiredEntities();
                this.lockStore.ReleaseExpiredCriterias();
            }
            finally
            {
                // The flag is reset in the finally block so that a failing store call does not
                // block every later pass.
                Interlocked.Exchange(ref this.lockCollectionInProgress, LockCollectionCompleted);
                syncLock.ExitWriteLock();
            }
        }

        /// <summary>
        /// Gets the lock information at the request of the administrator.
        /// </summary>
        public ICollection<LockDetails> GetLockDetails<TEntityType, TIdentifier>(TEntityType entity) where TEntityType : class, IEntity<TIdentifier>
        {
            try
            {
                syncLock.EnterWriteLock();
                return this.lockStore.GetLockDetails<TEntityType, TIdentifier>(entity);
            }
            finally
            {
                syncLock.ExitWriteLock();
            }
        }

        /// <summary>
        /// Dispose.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases the Sync timer.
        /// </summary>
        /// <param name="disposing">Disposed object</param>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The timer goes first so no further tick starts a collection before the lock it
                // would take is disposed. Setting both to null makes a second Dispose do nothing.
                if (this.lockCollectorTimer != null)
                {
                    this.lockCollectorTimer.Dispose();
                    this.lockCollectorTimer = null;
                }

                if (syncLock != null)
                {
                    syncLock.Dispose();
                    syncLock = null;
                }
            }
        }
    }
}
