/*
 * Base class for logging services. Write drops records below DefaultLevel, then WriteRecord stores
 * each remaining record through the subclass's WriteLog and raises LogEvent afterwards.
 */
namespace ALVATRO.ToolPattern.Logging.Service
{
    using System;

    public abstract class LoggingServiceBase : ILoggingService
    {
        protected LogLevel DefaultLevel { get; private set; }

        public event EventHandler<LogEventArgs> LogEvent;

        protected LoggingServiceBase()
        {
            DefaultLevel = LogLevel.All;
        }

        protected abstract void WriteLog(ILogRecord record);

        public abstract bool IsEnabledFor(LogLevel level, string category);

        protected virtual void OnLogEvent(ILogRecord record)
        {
            // Copying the delegate first means a handler removed on another thread between the
            // check and the call cannot cause a null invocation.
            EventHandler<LogEventArgs> logEvent = LogEvent;
            if (logEvent != null)
            {
                logEvent(this, new LogEventArgs(record));
            }
        }

        protected void WriteRecord(ILogRecord record)
        {
            // Handlers run only after WriteLog returns, so if WriteLog throws, no event is raised
            // for that record.
            WriteLog(record);
            OnLogEvent(record);
        }

        public void Write(ILogRecord record)
        {
            Requires.NotNull(record, "record");

            if (record.Level < DefaultLevel)
            {
                return;
            }

            WriteRecord(record);
        }

        public virtual void SetDefaultLevel(LogLevel level)
        {
            DefaultLevel = level;
        }
    }
}
