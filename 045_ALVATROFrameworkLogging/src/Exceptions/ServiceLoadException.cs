/*
 * Reports a service load failure and takes its message from the inner exception, which must
 * therefore not be null.
 */
using ALVATRO.ToolPattern.ServiceModel;
using System;

namespace ALVATRO.Framework.Logging.Exceptions
{
    public class ServiceLoadException : LoggingServiceException
    {
        public ServiceLoadException(ServiceBase service, Exception innerException)
            : base(service, innerException.Message, innerException)
        {
        }
    }
}
