/*
 * Static entry point for logging. For each level, one overload writes through a single shared
 * source named "Logger" and another builds a new LogSource with the given name for that call only.
 * Both forward their arguments unchanged, so filtering, category naming and delivery all happen in
 * LogSource.
 */
namespace ALVATRO.ToolPattern.Logging
{
    using System;
    using System.Threading;

    using ALVATRO.ToolPattern.Logging.LogSources;

    public static class Logger
    {
        private static readonly ReaderWriterLockSlim lockSlim = new ReaderWriterLockSlim();

        /// <summary>
        /// Created once when Logger is first used; its flags and attached categories decide which
        /// of the calls without a source name actually write.
        /// </summary>
        private static LogSource logSource = new LogSource("Logger");

        /// <summary>
        /// Goes through the shared source, so the record's LogSource field reads "Logger".
        /// </summary>
        public static void Information(uint categoryId, string message, string messageId = "", params object[] messageParams)
        {
            logSource.Information(categoryId, message, messageId, messageParams);
        }

        public static void Information(string logSourceName, uint categoryId, string message, string messageId = "", params object[] messageParams)
        {
            // A fresh source is built on each call, so its constructor's LogSourceManager step
            // runs every time, and the check uses the flags this new instance holds after
            // construction, not the shared source's flags.
            var logSource = new LogSource(logSourceName);
            logSource.Information(categoryId, message, messageId, messageParams);
        }

        public static void Warning(uint categoryId, string message, string messageId = "", params object[] messageParams)
        {
            logSource.Warning(categoryId, message, messageId, messageParams);
        }

        public static void Warning(string logSourceName, uint categoryId, string message, string messageId = "", params object[] messageParams)
        {
            var logSource = new LogSource(logSourceName);
            logSource.Warning(categoryId, message, messageId, messageParams);
        }

        /// <summary>
        /// Only Trace, Debug and Write pass an event id through; the Information, Warning, Error
        /// and Fatal paths use LogEventMap.Unknown.
        /// </summary>
        public static void Trace(uint categoryId, int eventId, string message, string messageId = "", params object[] messageParams)
        {
            logSource.Trace(categoryId, eventId, message, messageId, messageParams);
        }

        public static void Trace(string logSourceName, uint categoryId, int eventId, string message, string messageId = "", params object[] messageParams)
        {
            var logSource = new LogSource(logSourceName);
            logSource.Trace(categoryId, eventId, message, messageId, messageParams);
        }

        public static void Debug(uint categoryId, int eventId, string message, string messageId = "", params object[] messageParams)
        {
            // The Debug stack trace starts one frame above LogSource.Debug, so its first frame is
            // this method, not the caller's code.
            logSource.Debug(categoryId, eventId, message, messageId, messageParams);
        }

        public static void Debug(string logSourceName, uint categoryId, int eventId, string message, string messageId = "", params object[] messageParams)
        {
            var logSource = new LogSource(logSourceName);
            logSource.Debug(categoryId, eventId, message, messageId, messageParams);
        }

        public static void Error(uint categoryId, string message, string messageId = "", Exception exception = null, params object[] messageParams)
        {
            logSource.Error(categoryId, message, messageId, exception, messageParams);
        }

        public static void Error(string logSourceName, uint categoryId, string message, string messageId = "", Exception exception = null, params object[] messageParams)
        {
            var logSource = new LogSource(logSourceName);
            logSource.Error(categoryId, message, messageId, exception, messageParams);
        }

        public static void Fatal(uint categoryId, string message, string messageId = "", Exception exception = null, params object[] messageParams)
        {
            logSource.Fatal(categoryId, message, messageId, exception, messageParams);
        }

        public static void Fatal(string logSourceName, uint categoryId, string message, string messageId = "", Exception exception = null, params object[] messageParams)
        {
            var logSource = new LogSource(logSourceName);
            logSource.Fatal(categoryId, message, messageId, exception, messageParams);
        }

        /// <summary>
        /// The level must work as an index below LogSource.MaxLogLevels and categoryId must be
        /// below MaxCategories, or the flag lookup throws.
        /// </summary>
        public static void Write(LogLevel level, uint categoryId, int eventId, string message, string messageId = "", ILogExtension extension = null, params object[] messageParams)
        {
            logSource.Write(level, categoryId, eventId, message, messageId, extension, messageParams);
        }

        public static void Write(string logSourceName, LogLevel level, uint categoryId, int eventId, string message, string messageId = "", ILogExtension extension = null, params object[] messageParams)
        {
            var logSource = new LogSource(logSourceName);
            logSource.Write(level, categoryId, eventId, message, messageId, extension, messageParams);
        }

        /// <summary>
        /// The record's category name is always resolved against the shared "Logger" source's
        /// categories, whatever LogSource name the record carries, and the record is written as
        /// built, with no new sequence or activity id.
        /// </summary>
        public static void Write(ILogRecord record)
        {
            logSource.Write(record);
        }
    }
}
