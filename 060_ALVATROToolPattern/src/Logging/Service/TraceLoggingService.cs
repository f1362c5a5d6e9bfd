/*
 * Default logging service: it writes records to System.Diagnostics trace output and picks the
 * trace method by level.
 */
namespace ALVATRO.ToolPattern.Logging.Service
{
    using System.Diagnostics;
    using System.Text;

    internal class TraceLoggingService : LoggingServiceBase
    {
        public override bool IsEnabledFor(LogLevel level, string category)
        {
            // Uses the same comparison as LoggingServiceBase.Write, so a level reported as enabled
            // here is also accepted by Write; the category is ignored.
            if (DefaultLevel > level)
            {
                return false;
            }

            return true;
        }

        protected override void WriteLog(ILogRecord record)
        {
            // Fatal shares TraceError with Error; any level not listed here, such as All, writes
            // nothing.
            switch (record.Level)
            {
                case LogLevel.Fatal:
                case LogLevel.Error:
                    Trace.TraceError(FormatLogMessage(record));
                    return;

                case LogLevel.Warning:
                    Trace.TraceWarning(FormatLogMessage(record));
                    return;

                case LogLevel.Debug:
                case LogLevel.Trace:
                case LogLevel.Information:
                    Trace.TraceInformation(FormatLogMessage(record));
                    return;
            }
        }

        private string FormatLogMessage(ILogRecord record)
        {
            StringBuilder sb = new StringBuilder();
            // Only the source, timestamp, level, category and message are written, and MessageId,
            // MessageParams and the context are left out; the value after "categoryid" is the
            // category text.
            sb.AppendFormat("[ logger={0} timestamp={1} level = {2} categoryid = {3} ] message = {4}",
                record.LogSource, record.TimeStamp, record.Level, record.Category, record.Message);
            return sb.ToString();
        }
    }
}
