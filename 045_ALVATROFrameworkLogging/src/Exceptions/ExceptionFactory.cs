/*
 * Builds the exception raised when a service fails to load, wrapping the underlying cause.
 */
using ALVATRO.ToolPattern.ServiceModel;
using System;

namespace ALVATRO.Framework.Logging.Exceptions
{
    public static class ExceptionFactory
    {
        public static ServiceLoadException ServiceLoadException(ServiceBase service, Exception innerException)
        {
            return new ServiceLoadException(service, innerException);
        }
    }
}
