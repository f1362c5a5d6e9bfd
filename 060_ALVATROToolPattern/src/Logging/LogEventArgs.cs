/*
 * Carries one log record to LogEvent handlers; the record is fixed at construction.
 */
namespace ALVATRO.ToolPattern.Logging
{
    using System;

    public class LogEventArgs : EventArgs
    {
        public ILogRecord LogRecord { get; private set; }

        public LogEventArgs(ILogRecord record)
        {
            this.LogRecord = record;
        }
    }
}
