namespace ALVATRO.GraphicalToolbox.LogConsole
{
    using System;

    using ALVATRO.GraphicalToolbox.LogConsole.Settings;
    using ALVATRO.ToolPattern.Logging;

    /// <summary>
    /// Intercept logging events.
    /// </summary>
    public interface ILoggingInterceptor : IDisposable
    {
        /// <summary>
        /// Log event.
        /// </summary>
        event EventHandler<LogEventArgs> LogEvent;

        /// <summary>
        /// Initialize <see cref="ILoggingInterceptor"/>.
        /// </summary>
        /// <param name="logRecordSettings"><see cref="ILogRecordFilter"/></param>
        void Initialize(ILogRecordFilter logRecordSettings);

        /// <summary>
        /// Initialize <see cref="ILoggingInterceptor"/>.
        /// </summary>
        void Initialize();

        /// <summary>
        /// Check if log record is matching.
        /// </summary>
        /// <param name="logRecord">Log record.</param>
        /// <returns>True if the log record is matching.</returns>
        bool IsLogRecordMatch(ILogRecord logRecord);
    }
}
