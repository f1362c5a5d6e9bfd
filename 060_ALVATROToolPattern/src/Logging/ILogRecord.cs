using System;

namespace ALVATRO.ToolPattern.Logging
{
    /// <summary>
    /// A contract of a log record defines minimum record structure for the logging procedures.
    /// </summary>
    /// <seealso cref="ILogContext"/>
    public interface ILogRecord
    {
        /// <summary>
        /// Gets or sets the log source building the message.
        /// </summary>
        /// <value>The log source as typically fully qualified name of application domain and assembly "{appDomain}::{assembly}".</value>
        string LogSource { get; set; }

        /// <summary>
        /// DateTimeOffset keeps the UTC offset, so records written in different time zones still
        /// compare on the same instant.
        /// </summary>
        System.DateTimeOffset TimeStamp { get; set; }

        /// <summary>
        /// Category is a string here, while LogCategory values are uint numbers.
        /// </summary>
        string Category { get; set; }

        LogLevel Level { get; set; }

        int EventId { get; set; }

        long SequenceId { get; set; }

        /// <summary>
        /// Identifies a single logical payload, useful for correlating. Allows the operation guid to be placed in the ETW event envelope instead of the payload.
        /// </summary>
        /// <value>The activity id.</value>
        string ActivityId { get; set; }

        string Message { get; set; }

        string MessageId { get; set; }

        object[] MessageParams { get; set; }

        ILogContext Context { get; set; }
    }
}
