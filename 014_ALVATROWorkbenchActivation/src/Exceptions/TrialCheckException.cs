using System;

namespace ALVATRO.Workbench.Activation.Exceptions
{
    /// <summary>
    /// Exception class that encapsulates what may go wrong in the activation/license checks
    /// </summary>
    public class TrialCheckException : Exception
    {
        public TrialCheckException() : base()
        {
        }

        public TrialCheckException(string message) : base(message)
        {
        }

        /// <summary>
        /// Passing innerException keeps the original failure's type and stack trace when a failed
        /// check is rethrown.
        /// </summary>
        public TrialCheckException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
