/*
 * Defines an application exception for failures in log analysis plugins, with a message and
 * optionally the inner exception that caused it.
 */
using System;

namespace ALVATRO.ToolPattern.Logging.Analysis.Exceptions
{
    public class LogAnalysisPluginException: ApplicationException
    {
        public LogAnalysisPluginException (string message)
            : base (message)
        {
        }

        public LogAnalysisPluginException (string message, Exception innerException)
            : base (message, innerException)
        {
        }
    }
}
