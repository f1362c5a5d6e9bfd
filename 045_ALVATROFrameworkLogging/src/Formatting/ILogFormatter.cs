/*
 * Converts a log record to a string and parses such a string back into a record.
 */
using ALVATRO.ToolPattern.Logging;
using ALVATRO.ToolPattern.Logging.Context;

namespace ALVATRO.Framework.Logging.Formatting
{
    internal interface ILogFormatter
    {
        string Serialize(ILogRecord record);
        ILogRecord Deserialize(string message);
    }
}
