using System.Runtime.CompilerServices;

// The logging part builds its service through the internal LoggingServiceFactory (InjectionLoggingServiceBuild).
[assembly: InternalsVisibleTo("ALVATRO.Framework.Logging")]
