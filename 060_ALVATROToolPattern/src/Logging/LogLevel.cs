namespace ALVATRO.ToolPattern.Logging
{
    /// <summary>
    /// Specifies levels for the log message filtering.
    /// </summary>
    /// <remarks>
    /// The logging levels are semantic, with total ordering. From total to least total: All, Trace, Debug, Information, Warning, Error, Fatal and Off. The interpretation of these levels is as following:
    /// <list type="bullet">
    /// <item>
    /// The All level turns 'on' all messages, whatever the verbosity. In ETW limit all three flags to maximum value.
    /// </item>
    /// <item>
    /// The Trace level provides the most detailed information from logging, often for tracing program execution flow. Equivalent to ETW flag CRITICAL, ERROR, WARNING, INFORMATION and VERBOSE.
    /// </item>
    /// <item>
    /// The Debug level includes messages useful specifically in debugging the program and are rarely generated for any other reason. Equivalent to ETW flag CRITICAL, ERROR, WARNING, INFORMATION.
    /// </item>
    /// <item>
    /// The Information level messages are useful for following the behavior of the program and can be used for delivment of information to users. This level is typically used for code that is expected to be executed and should produce very little in the way of output logging messages. Equivalent to ETW flag CRITICAL, ERROR, WARNING.
    /// </item>
    /// <item>
    /// The Warning level indicate that something undesirable has occurred and this is the lowest level with actual interpretation of messages. In fact this severity level indicates that something odd has been detected and is used to alert consumers of the log to the detection. Equivalent to ETW flag CRITICAL, ERROR.
    /// </item>
    /// <item>
    /// The Error level specification indicates an error state which typically must be human intervened. Equivalent to ETW flag CRITICAL.
    /// </item>
    /// <item>
    /// The Fatal level specifies critical error state that requires an immediate termination of the application. Equivalent to ETW flag CRITICAL.
    /// </item>
    /// <item>
    /// The Off level. Turns 'off' all messages. This level should not be used, as an Off message will never be emitted.
    /// </item>
    /// </list>
    /// </remarks>
    public enum LogLevel
    {
        /// <summary>Logger will pass on all messages.</summary>
        All = 0,
        /// <summary>Used for tracing information.</summary>
        Trace,
        /// <summary>Used by developer to aid debugging.</summary>
        Debug,
        /// <summary>Used by informational records, that not necessary required to be trace logged.</summary>
        Information,
        /// <summary>Used by warnings, when something destructing has happened and developer is notified.</summary>
        Warning,
        /// <summary>Used for errors which non critical state occured, that does mean that it can be human corrctible.</summary>
        Error,
        /// <summary>Used by critical messages which results in an application to terminate.</summary>
        Fatal,
        /// <summary>Logger will not pass any message.Note that this level should not be used for severity, but for activation.</summary>
        Off
    }
}
