using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace ALVATRO.ToolPattern.Logging.LogSources
{
    /// <summary>
    /// This class represents the Logging Matrix and is responsible for managing state changes when configuration adjustments are made to an attached LogSource.
    /// <see cref="ILogSourceSettings"/>
    /// </summary>
    internal class LogSourceSettings : ILogSourceSettings
    {
        #region Member Variables
        /// <summary>
        /// This lock is static and shared by every LogSourceSettings instance, so changes to
        /// different sources serialize with one another.
        /// </summary>
        private static readonly ReaderWriterLockSlim syncLock = new ReaderWriterLockSlim();
        /// <summary>
        /// Weak references keep these settings from holding log sources alive. Dead entries are
        /// pruned on attach and on every notify.
        /// </summary>
        private List<WeakReference> attachedLogSources = new List<WeakReference>();
        private List<LogLevel> logLevels = new List<LogLevel>();
        private List<Int32> categories = new List<Int32>();

        /// <summary>
        /// Cell [level, category] is Set only when both the level entry and the category entry are
        /// Set. The matrix is rebuilt from the two vectors below.
        /// </summary>
        private long[,] logMatrix = new long[LogSource.MaxLogLevels, LogSource.MaxCategories];
        private long[] logLevelMatrix = new long[LogSource.MaxLogLevels];
        private long[] categoryMatrix = new long[LogSource.MaxCategories];

        /// <summary>
        /// These must stay 1 and 0. The matrix combines them with a bitwise AND, and the getters
        /// compare entries against 1.
        /// </summary>
        private const long Set = 1;
        private const long Reset = 0;

        private String name;
        #endregion

        /// <summary>
        /// LogSourceSettings Constructor.
        /// </summary>
        /// <param name="name"></param>
        internal LogSourceSettings(String name)
        {
            this.name = name;
        }

        #region ILogSourceSettings Members
        /// <summary>
        /// The name of the log source.
        /// </summary>
        public String Name
        {
            get
            {
                return name;
            }
        }

        /// <summary>
        /// The configured LogLevel of the log source.
        /// </summary>
        public LogLevel LogLevel
        {
            get
            {
                return GetLogLevel();
            }
        }

        /// <summary>
        /// Any configured categories of the log source.
        /// </summary>
        public ICollection<Int32> Categories
        {
            get 
            {
                return GetEnabledCategories();
            }   
        }

        /// <summary>
        /// The Log configuration matrix.
        /// </summary>
        internal long[,] LogMatrix
        {
            get
            {
                return this.logMatrix;
            }
        }

        /// <summary>
        /// Notifies LogSourceSettings that the corresponding LogSource has been updated with new configuration.
        /// </summary>
        /// <param name="logSource"></param>
        internal void AttachLogSource(LogSource logSource)
        {

            // There is no duplicate check. A source attached twice gets two entries and receives
            // each update twice.
            syncLock.EnterWriteLock();
            try
            {
                RemoveDanglingLogSources();

                WeakReference wr = new WeakReference(logSource);
                attachedLogSources.Add(wr);
            }
            finally
            {
                syncLock.ExitWriteLock();
            }
        }

        /// <summary>
        /// Changes the configured LogLevel
        /// </summary>
        /// <param name="logLevel"></param>
        public void SetLogLevel(LogLevel logLevel)
        {
            syncLock.EnterWriteLock();
            try
            {

                // Indices from the requested level's value upward are set, and index 7 is always
                // cleared. Off clears every index. Example: a level with value 3 gives
                // 0,0,0,1,1,1,1,0.
                for (int i = 0; i <= (int)LogLevel.Off; i++)
                {
                    if (logLevel == LogLevel.Off || i == (int)LogLevel.Off)
                        this.logLevelMatrix[i] = Reset;
                    else if (i >= (int)logLevel)
                        this.logLevelMatrix[i] = Set;
                    else
                        this.logLevelMatrix[i] = Reset;
                }
                // The matrix is rebuilt after every change so that it always matches both vectors.
                BuildLogSourceMatrix();
            }
            finally
            {
                syncLock.ExitWriteLock();
            }
        }

        /// <summary>
        /// Enables the passed category.
        /// </summary>
        /// <param name="categoryID"></param>
        public void EnableCategory(Int32 categoryID)
        {
            syncLock.EnterWriteLock();
            try
            {
                // Out-of-range IDs are ignored silently, with no rebuild and no notification.
                if (categoryID >= 0 && categoryID < LogSource.MaxCategories)
                {
                    this.categoryMatrix[categoryID] = Set;
                    BuildLogSourceMatrix();
                }
            }
            finally
            {
                syncLock.ExitWriteLock();
            }
        }

        /// <summary>
        /// Disables the passed category.
        /// </summary>
        /// <param name="categoryID"></param>
        public void DisableCategory(Int32 categoryID)
        {
            syncLock.EnterWriteLock();
            try
            {
                if (categoryID >= 0 && categoryID < LogSource.MaxCategories)
                {
                    this.categoryMatrix[categoryID] = Reset;
                    BuildLogSourceMatrix();
                }
            }
            finally
            {
                syncLock.ExitWriteLock();
            }
        }
        #endregion

        /// <summary>
        /// Builds the Log configuration matrix based upon member level LogLevel and Category member variables.
        /// Once build, the attached LogSources are notified of the new configuration.
        /// </summary>
        private void BuildLogSourceMatrix()
        {
            // Each call rewrites all MaxLogLevels × MaxCategories cells and queues one
            // notification. Enabling N categories one by one therefore queues N notifications.
            for (int i = 0; i < LogSource.MaxLogLevels; i++)
                for (int j = 0; j < LogSource.MaxCategories; j++)
                    this.logMatrix[i, j] = this.logLevelMatrix[i] & this.categoryMatrix[j];
            
            NotifyLogSources();
        }

        private void NotifyLogSources()
        {
            // Callers hold the write lock here. The lock is not recursive, so the queued work item
            // on a pool thread waits until the caller releases it.
            RemoveDanglingLogSources();
            // Delivery is asynchronous: log sources receive the new matrix after the setter
            // returns. The field's array itself is passed each time.
            ThreadPool.QueueUserWorkItem((st) => 
            {
                syncLock.EnterWriteLock();
                try
                {
                    foreach (var item in attachedLogSources)
                    {
                        // Sources that have been collected are skipped.
                        ILogSource logSource = item.Target as ILogSource;
                        if (logSource != null)
                        {
                            logSource.UpdateConfiguration(this.logMatrix);
                        }
                    }
                }
                finally
                {
                    syncLock.ExitWriteLock();
                }
            }
            );
        }

        private LogLevel GetLogLevel()
        {
            // Returns Off when no level entry is set. Otherwise it returns the lowest set index,
            // which equals the value given to SetLogLevel when that value is below 7.
            LogLevel level = LogLevel.Off;
            syncLock.EnterReadLock();
            try
            {
                for (int j = 0; j < LogSource.MaxLogLevels; j++)
                {
                    if (this.logLevelMatrix[j] == Set)
                    {
                        level = (LogLevel)j;
                        break;
                    }
                }
            }
            finally
            {
                syncLock.ExitReadLock();
            }

            return level;
        }

        private ICollection<Int32> GetEnabledCategories()
        {
            // Builds a new list on every call, so callers receive a snapshot.
            ICollection<Int32> enabledCategories = new List<Int32>();
            syncLock.EnterReadLock();
            try
            {
                for (int j = 0; j < LogSource.MaxCategories; j++)
                    if (this.categoryMatrix[j] == Set)
                        enabledCategories.Add(j);
            }
            finally
            {
                syncLock.ExitReadLock();
            }

            return enabledCategories;
        }

        /// <summary>
        /// Removes LogSources from this instance that are no longer associated with another reference.
        /// </summary>
        private void RemoveDanglingLogSources()
        {
            // ToList copies the dead entries first, because removing while enumerating the Where
            // query would throw. Callers must hold the write lock.
            foreach (var item in attachedLogSources.Where(t => !t.IsAlive).ToList())
            {
                attachedLogSources.Remove(item);
            }
        }
    }
}
