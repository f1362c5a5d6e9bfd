#region << Using >>
using System;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using ALVATRO.ToolPattern.Logging;
using ALVATRO.Framework.ExceptionHandling.Configuration;
#endregion

namespace ALVATRO.Framework.ExceptionHandling
{
	/// <summary>
	///	Copied from <b>Microsoft Enterpise Library 4.1</b>.
	/// </summary>
	
	/// <summary>
    /// Handles an exception by writing its details to the log, and replaces
    /// the exception with a custom one if desired.
    /// </summary>
    [ConfigurationElementType(typeof(LoggingExceptionHandlerSettings))]
    public class LoggingExceptionHandler : IExceptionHandler
    {
        private uint logCategory;
        private string messageId;
        private string logMessage;

        /// <summary>
        /// Initializes a new instance of the <see cref="LoggingExceptionHandler"/>
        /// with the log category, title for log entry, event identifier, and log destination.
        /// </summary>
        /// <param name="category">The log category.</param>
        /// <param name="messageId">Identifier for the event.</param>
        /// <param name="message">The description of the log entry.</param>
        public LoggingExceptionHandler(uint category, string messageId, string message)
        {
            logCategory = category;
            this.messageId = messageId;
            logMessage = message;
        }

        /// <summary>
        /// Handles an exception.
        /// </summary>
        /// <param name="exception">The exception to handle.</param>
        /// <param name="handlingInstanceId">The <see cref="Guid"/> instance for this handling chain of responsibility.  This is
        /// used for logging purposes to show that a set of exception handlers are called in a chain.</param>
        /// <returns>The new exception to throw, or <paramref name="exception"/> if the original exception is to be thrown.</returns>
        public Exception HandleException(Exception exception, Guid handlingInstanceId)
        {
            // The log entry uses the configured category, message and ID; the handling instance ID
            // is not logged.
            Logger.Error(logCategory, logMessage, messageId, exception);

            // The exception goes back unchanged, so this handler never replaces it and later
            // handlers in the chain see the original.
            return exception;
        }
    }
}
