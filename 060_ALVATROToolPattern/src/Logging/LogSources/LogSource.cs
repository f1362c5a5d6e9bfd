/*
 * Filters and writes log records for one named source. Each instance keeps an 8 by 256 matrix of
 * flags, one per level and category, and a write happens only when the matching cell holds exactly
 * 1. Only UpdateConfiguration writes to that matrix, and it starts at zero. An enabled call builds
 * a LogRecord, turns the category id into a name through the attached categories, and passes the
 * record to one logging service that every instance shares and that is created on first use.
 */
namespace ALVATRO.ToolPattern.Logging.LogSources
{
    using System;
    using System.Collections.Generic;
    using System.Threading;

    using ALVATRO.ToolPattern.Logging.Context;
    using ALVATRO.ToolPattern.Logging.Service;
    using ALVATRO.ToolPattern.Logging.Synchronization;

    public sealed class LogSource : ILogSource
    {
        #region Attributes

        /// <summary>
        /// These sizes are read when each instance's matrix is allocated, so a level cast and a
        /// category id must stay below them: a categoryId of 256 or more makes every level method
        /// throw IndexOutOfRangeException.
        /// </summary>
        public static int MaxLogLevels = 8;
        public static int MaxCategories = 256;
        /// <summary>
        /// Meta-model state for the Category
        /// </summary>
        private readonly long[,] logMatrix = new long[MaxLogLevels, MaxCategories];

        /// <summary>
        /// Name of the log source.
        /// </summary>
        private string name;

        /// <summary>
        /// Instance of the logging service.
        /// </summary>
        private static LogServiceWrapper service;

        /// <summary>
        /// Static, so every LogSource shares one lock: it serializes the one-time service creation
        /// and guards every instance's supportedCategories, so AttachSupportedCategories on any
        /// instance briefly blocks category lookups on all of them.
        /// </summary>
        private static readonly ReaderWriterLockSlim lockSlim = new ReaderWriterLockSlim();

        /// <summary>
        /// Keyed by category id and empty at first, so until categories are attached every id
        /// resolves to "Default" and every name to id 0.
        /// </summary>
        private Dictionary<uint, ILogCategorySettings> supportedCategories = new Dictionary<uint, ILogCategorySettings>();

        #endregion

        #region Properties

        /// <summary>
        /// Name of the log source.
        /// </summary>
        public string Name
        {
            get
            {
                return name;
            }
        }

        /// <summary>
        /// Instance of the logging service.
        /// </summary>
        internal static LogServiceWrapper Service
        {
            get
            {
                // The unlocked check skips the lock once the service exists; Initialize repeats
                // the check under the write lock so that concurrent first callers create only one
                // wrapper.
                if (service == null)
                {
                    Initialize();
                }
                return service;
            }
        }

        #endregion

        public LogSource()
            : this(string.Empty)
        {
        }

        /// <summary>
        /// AttachConfiguration hands the instance to LogSourceManager during construction; Logger's
        /// named overloads construct a new source, and so repeat this step, on every call.
        /// </summary>
        public LogSource(string name)
        {
            this.name = name;
            AttachConfiguration();
        }

        public void Information(uint categoryId, string message, string messageId = "", params object[] messageParams)
        {
            // Interlocked.Read keeps the 64-bit read atomic, even in a 32-bit process, while
            // UpdateConfiguration may be replacing the cell.
            if (Interlocked.Read(ref logMatrix[(int)LogLevel.Information, categoryId]) == 1)
            {
                InternalWrite(LogLevel.Information, categoryId, LogEventMap.Unknown, message, messageId, null, messageParams);
            }
        }

        public void Warning(uint categoryId, string message, string messageId = "", params object[] messageParams)
        {
            if (Interlocked.Read(ref logMatrix[(int)LogLevel.Warning, categoryId]) == 1)
            {
                InternalWrite(LogLevel.Warning, categoryId, LogEventMap.Unknown, message, messageId, null, messageParams);
            }
        }

        public void Trace(uint categoryId, int eventId, string message, string messageId = "", params object[] messageParams)
        {
            if (Interlocked.Read(ref logMatrix[(int)LogLevel.Trace, categoryId]) == 1)
            {
                TraceExtension extension = new TraceExtension();
                InternalWrite(LogLevel.Trace, categoryId, eventId, message, messageId, extension, messageParams);
            }
        }

        public void Debug(uint categoryId, int eventId, string message, string messageId = "", params object[] messageParams)
        {
            if (Interlocked.Read(ref logMatrix[(int)LogLevel.Debug, categoryId]) == 1)
            {
                // StackTrace(1) skips this Debug frame, so the captured trace starts at the
                // caller; through Logger.Debug, the first frame is Logger.Debug itself.
                TraceExtension extension = new TraceExtension { StackTrace = new System.Diagnostics.StackTrace(1) };
                InternalWrite(LogLevel.Debug, categoryId, eventId, message, messageId, extension, messageParams);
            }
        }

        public void Error(uint categoryId, string message, string messageId = "", Exception exception = null, params object[] messageParams)
        {
            if (Interlocked.Read(ref logMatrix[(int)LogLevel.Error, categoryId]) == 1)
            {
                // With no exception no extension is attached; otherwise the exception and a copy
                // of its Message travel with the record.
                ErrorExtension extension = null;
                if (exception != null)
                {
                    extension = new ErrorExtension { Exception = exception, ErrorMessage = exception.Message };
                }
                InternalWrite(LogLevel.Error, categoryId, LogEventMap.Unknown, message, messageId, extension, messageParams);
            }
        }

        public void Fatal(uint categoryId, string message, string messageId = "", Exception exception = null, params object[] messageParams)
        {
            if (Interlocked.Read(ref logMatrix[(int)LogLevel.Fatal, categoryId]) == 1)
            {
                ErrorExtension extension = null;
                if (exception != null)
                {
                    extension = new ErrorExtension { Exception = exception, ErrorMessage = exception.Message };
                }

                InternalWrite(LogLevel.Fatal, categoryId, LogEventMap.Unknown, message, messageId, extension, messageParams);
            }
        }

        public void Write(LogLevel level, uint categoryId, int eventId, string message, string messageId = "", ILogExtension extension = null, params object[] messageParams)
        {
            // Uses the same gate as the level methods but takes any level and an extension chosen
            // by the caller; the level must index below MaxLogLevels.
            if (Interlocked.Read(ref logMatrix[(int)level, categoryId]) == 1)
            {
                InternalWrite(level, categoryId, eventId, message, messageId, extension, messageParams);
            }
        }

        public void Write(ILogRecord record)
        {
            // The record carries a category name, so the name is mapped back to an id, and an
            // unmatched name gives 0; this path sends the record as it is, without the context
            // refresh that InternalWrite performs.
            uint categoryId = GetCategoryID(record.Category);
            if (Interlocked.Read(ref logMatrix[(int)record.Level, categoryId]) == 1)
            {
                Service.Write(record);
            }
        }

        private void InternalWrite(LogLevel level, uint categoryId, int eventId, string message, string messageId, ILogExtension extension, params object[] messageParams)
        {
            // SequenceId and ActivityId are taken when the record is built, so the activity is the
            // one in the caller's logical context; Category is the resolved name or "Default".
            LogRecord logRecord = new LogRecord
            {
                LogSource = name,
                Level = level,
                Category = GetCategoryText(categoryId),
                EventId = eventId,
                SequenceId = ActivityManager.GetSequenceId(),
                ActivityId = ActivityManager.GetActivityId(),
                Message = message,
                MessageId = messageId,
                MessageParams = messageParams,
            };

            if (extension != null)
            {
                logRecord.Context.Extensions.Add(extension);
            }
            logRecord.Context.Refresh();

            Service.Write(logRecord);
        }

        private static void Initialize()
        {
            lockSlim.EnterWriteLock();
            try
            {
                if (service == null)
                {
                    service = new LogServiceWrapper { WorkerService = LoggingServiceFactory.Service };
                }
            }
            finally
            {
                lockSlim.ExitWriteLock();
            }
        }

        public void AttachSupportedCategories(Dictionary<uint, ILogCategorySettings> supportedCategories)
        {
            lockSlim.EnterWriteLock();
            try
            {
                // The caller's dictionary is copied, so later edits to it do not reach this
                // source; a null argument throws from the Dictionary constructor.
                this.supportedCategories = new Dictionary<uint, ILogCategorySettings>(supportedCategories);
            }
            finally
            {
                lockSlim.ExitWriteLock();
            }
        }

        public void UpdateConfiguration(long[,] logMatrix)
        {
            // update the new configuration
            for (int llvl = 0; llvl < MaxLogLevels; llvl++)
            {
                for (int cat = 0; cat < MaxCategories; cat++)
                {
                    // Cells are exchanged one at a time, so a concurrent reader can see old and
                    // new cells mixed until the loop ends; the argument must be at least 8 by 256
                    // or the indexing throws.
                    Interlocked.Exchange(ref this.logMatrix[llvl, cat], logMatrix[llvl, cat]);
                }
            }
        }

        internal bool IsEnabledFor(LogLevel loglevel, uint categoryId)
        {
            return Interlocked.Read(ref logMatrix[(int)loglevel, categoryId]) == 1;
        }

        private void AttachConfiguration()
        {
            LogSourceManager.AttachConfiguration(this);
        }

        private string GetCategoryText(uint categoryId)
        {
            string categoryText = "Default";
            lockSlim.EnterReadLock();
            try
            {
                ILogCategorySettings settings = null;
                if (supportedCategories.TryGetValue(categoryId, out settings))
                {
                    categoryText = settings.Name;
                }
            }
            finally
            {
                lockSlim.ExitReadLock();
            }
            return categoryText;
        }

        private uint GetCategoryID(string categoryText)
        {
            uint categoryID = 0;
            lockSlim.EnterReadLock();
            try
            {
                // The loop does not stop at the first match, so if two categories share a name the
                // last one enumerated wins; string.Equals compares ordinally and is
                // case-sensitive.
                foreach (KeyValuePair<uint, ILogCategorySettings> par in supportedCategories)
                {
                    if (string.Equals(categoryText, par.Value.Name))
                    {
                        categoryID = par.Value.Id;
                    }
                }
            }
            finally
            {
                lockSlim.ExitReadLock();
            }
            return categoryID;
        }
    }
}
