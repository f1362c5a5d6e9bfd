namespace ALVATRO.ToolPattern.Logging
{
    using System;

    /// <summary>
    /// General logging service.
    /// </summary>
    public interface ILoggingService
    {
        /// <summary>
        /// Lets listeners observe logging through LogEventArgs.
        /// </summary>
        event EventHandler<LogEventArgs> LogEvent;

        /// <summary>
        /// Writes the specified record.
        /// </summary>
        /// <param name="record">The record to log.</param>
        void Write(ILogRecord record);

        /// <summary>
        /// Determines whether the specified level is enabled for the specified category.
        /// </summary>
        /// <param name="level">The message level.</param>
        /// <param name="category">The message category.</param>
        /// <returns>True if activation is enabled for given level and category. False if activation is disabled.</returns>
        bool IsEnabledFor(LogLevel level, string category);

        /// <summary>
        /// Levels run from All (0) to Off. All passes every message and Off passes none.
        /// </summary>
        void SetDefaultLevel(LogLevel level);
    }
}
