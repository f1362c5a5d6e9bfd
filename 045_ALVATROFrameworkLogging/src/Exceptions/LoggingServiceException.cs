/*
 * Gives logging-service failures their own exception type, which passes the originating service, a
 * message and an optional inner exception to ServiceException.
 */
using System;
using ALVATRO.ToolPattern.ServiceModel;
using ALVATRO.ToolPattern.ServiceModel.Exceptions;

namespace ALVATRO.Framework.Logging.Exceptions
{
    /// <summary>
    /// Adds no members, so callers can catch logging failures apart from other ServiceException
    /// types.
    /// </summary>
    public class LoggingServiceException : ServiceException
    {
        public LoggingServiceException(ServiceBase service, String message) : base(service, message)
        {
        }

        public LoggingServiceException(ServiceBase service, String message, Exception innerException) : base(service, message, innerException)
        {
        }
    }
}
