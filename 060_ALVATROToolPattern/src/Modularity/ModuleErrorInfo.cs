namespace ALVATRO.ToolPattern.Modularity
{
    using System;

    /// <summary>
    /// The error a module host is in: the kind of error and the exception behind it, if any.
    /// </summary>
    public class ModuleErrorInfo
    {
        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        /// <param name="errorCode">The kind of error.</param>
        /// <param name="exception">The exception behind the error; may be <c>null</c>.</param>
        public ModuleErrorInfo(ModuleError errorCode, Exception exception)
        {
            ErrorCode = errorCode;
            Exception = exception;
        }

        public ModuleError ErrorCode { get; private set; }

        public Exception Exception { get; private set; }
    }
}
