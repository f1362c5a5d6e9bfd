/*
 * Creates the logging service once for the whole process and caches it. The service type comes
 * from the "loggingService" configuration section; when the section or its ServiceType is missing,
 * a TraceLoggingService is used instead.
 */
namespace ALVATRO.ToolPattern.Logging
{
    using System;
    using System.Diagnostics;
    using System.Reflection;

    using ALVATRO.ToolPattern.Configuration;
    using ALVATRO.ToolPattern.Logging.Configuration;
    using ALVATRO.ToolPattern.Logging.Service;

    internal static class LoggingServiceFactory
    {
        /// <summary>
        /// Stays null after a failed creation, so the next read of Service tries again.
        /// </summary>
        private static ILoggingService service;

        private static readonly object syncObject = new object();

        public static ILoggingService Service
        {
            get
            {
                return CreateLoggingService();
            }
        }

        private static ILoggingService CreateLoggingService()
        {
            // Double-checked locking: the outer check skips the lock once a service exists, and
            // the inner one stops a thread that waited on the lock from creating a second service.
            if (service == null)
            {
                lock (syncObject)
                {
                    if (service == null)
                    {
                        try
                        {
                            LoggingServiceSection loggingSection =  ApplicationConfigurationAccessor.Current.GetSection<LoggingServiceSection>("loggingService");
                            if (loggingSection != null && loggingSection.ServiceType != null)
                            {
                                // Activator.CreateInstance(Type) uses the public parameterless
                                // constructor; a type that does not implement ILoggingService
                                // gives null here and leaves service null.
                                ILoggingService loggingService = Activator.CreateInstance(loggingSection.ServiceType) as ILoggingService;
                                if (loggingService != null)
                                {
                                    service = loggingService;
                                    return service;
                                }
                            }
                            else
                            {
                                service = new TraceLoggingService();
                            }
                            Trace.WriteLine(Messages.LoggingServiceCreationError);
                        }
                        catch (TypeLoadException tlx)
                        {
                            // Type load failures and exceptions thrown by the service's
                            // constructor go to trace output and are swallowed, so the caller gets
                            // null, not an exception.
                            Trace.WriteLine(string.Format(Messages.LoggingServiceInitializationError, tlx.ToString()));
                        }
                        catch (TargetInvocationException tix)
                        {
                            Trace.WriteLine(string.Format(Messages.LoggingServiceInitializationError, tix.ToString()));
                        }
                    }
                }
            }
            return service;
        }
    }
}
