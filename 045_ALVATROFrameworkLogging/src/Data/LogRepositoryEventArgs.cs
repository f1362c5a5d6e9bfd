/*
 * Carries the record that a repository asks event handlers to write.
 */
using ALVATRO.ToolPattern.Logging;
using System;

namespace ALVATRO.Framework.Logging.Data
{
    public class LogRepositoryEventArgs : EventArgs
    {
        public ILogRecord LogRecord { get; private set; }

        public LogRepositoryEventArgs(ILogRecord record)
        {
            LogRecord = record;
        }
    }
}
