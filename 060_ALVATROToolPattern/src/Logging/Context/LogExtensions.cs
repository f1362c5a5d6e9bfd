using System;
using System.Diagnostics;

namespace ALVATRO.ToolPattern.Logging.Context
{
    /// <summary>
    /// <see cref="Exception"/> information to be included in the recording. This can be configured.
    /// </summary>
    /// <see cref="LogExtension"/>
    [Serializable]
    public class ErrorExtension : LogExtension
    {
        public String ErrorMessage { get; set; }

        public Exception Exception { get; set; }

        public ErrorExtension()
            : base(ErrorKey)
        {

        }

        /// <summary>
        /// Exception takes precedence. ErrorMessage is returned only when Exception is null, and it
        /// may itself be null.
        /// </summary>
        public override String ToString()
        {
            if (Exception == null)
                return ErrorMessage;

            return Exception.ToString();
        }
    }

    /// <summary>
    /// <see cref="StackTrace"/> information to be included in the recording. This can be configured.
    /// </summary>
    /// <see cref="LogExtension"/>
    [Serializable]
    public class TraceExtension : LogExtension
    {
        public System.Diagnostics.StackTrace StackTrace { get; set; }

        public TraceExtension()
            : base(TraceKey)
        {

        }

        public override String ToString()
        {
            // Returns an empty string rather than null when no stack trace is set.
            if (StackTrace == null)
                return String.Empty;

            return StackTrace.ToString();
        }
    }
}
