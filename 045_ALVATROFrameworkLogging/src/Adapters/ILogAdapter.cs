/*
 * Contract for a log sink: callers can ask CanWrite about a level and category, Write takes a
 * record, and WriteInternalException reports a failed record.
 */
using ALVATRO.ToolPattern.Logging;
using ALVATRO.ToolPattern.Logging.Context;

namespace ALVATRO.Framework.Logging.Adapters
{
    public interface ILogAdapter
    {
        bool CanWrite(LogLevel level, string category);

        void Write(ILogRecord record);

        void WriteInternalException(ILogRecord record);
    }
}
