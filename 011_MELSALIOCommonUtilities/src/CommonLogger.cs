#region Using Directives

using System;
using System.Reflection;
using log4net;
using log4net.Config;
using MELSALIO.Common.Interface.Application;
using MELSALIO.Common.Interface.Event;

#endregion

namespace MELSALIO.Common.Utilities
{
    /// <summary>
    /// Logger writing into the console and into log4net.
    /// </summary>
    public class CommonLogger : ILogger
    {
        private ILog _logger;

        public CommonLogger()
        {
            // Reads log4net settings from the application configuration file each time a logger is
            // created.
            XmlConfigurator.Configure();
            _logger = LogManager.GetLogger(typeof (CommonLogger));    
        }

        /// <summary>
        /// Logs an error message
        /// </summary>
        /// <param name="message">Message format</param>
        /// <param name="arguments">(Optional) Arguments for string formatting</param>
        public void Error(string message, params object[] arguments)
        {
            // Message is a composite format string; literal braces in it throw FormatException
            // here before anything is logged.
            Console.WriteLine("[Error] {0}", String.Format(message, arguments));
            _logger.ErrorFormat(message, arguments);
        }

        /// <summary>
        /// Logs an error message and, when raiseEvent is set, raises it as a "UserLog" event (as a failed
        /// operation result raises its issues).
        /// </summary>
        /// <param name="message">Message format</param>
        /// <param name="raiseEvent">Whether the message is also raised as an event</param>
        /// <param name="arguments">(Optional) Arguments for string formatting</param>
        public void Error(string message, bool raiseEvent, params object[] arguments)
        {
            Error(message, arguments);
            if (raiseEvent)
                OperationResult.ForgeIssue(String.Format(message, arguments), Assembly.GetCallingAssembly().GetName().Name).Raise();
        }

        /// <summary>
        /// Logs an warning message
        /// </summary>
        /// <param name="message">Message format</param>
        /// <param name="arguments">(Optional) Arguments for string formatting</param>
       public void Warning(string message, params object[] arguments)
        {
            Console.WriteLine("[Warning] {0}", String.Format(message, arguments));
            _logger.WarnFormat(message, arguments);
        }

        /// <summary>
        /// Logs a warning message and, when raiseEvent is set, raises it as a "UserLog" event.
        /// </summary>
        /// <param name="message">Message format</param>
        /// <param name="raiseEvent">Whether the message is also raised as an event</param>
        /// <param name="arguments">(Optional) Arguments for string formatting</param>
        public void Warning(string message, bool raiseEvent, params object[] arguments)
        {
            Warning(message, arguments);
            if (raiseEvent)
                OperationResult.ForgeIssue(String.Format(message, arguments), Assembly.GetCallingAssembly().GetName().Name, EventType.Warning).Raise();
        }

        /// <summary>
        /// Logs a debug message
        /// </summary>
        /// <param name="message">Message format</param>
        /// <param name="arguments">(Optional) Arguments for string formatting</param>
        public void Debug(string message, params object[] arguments)
        {
            Console.WriteLine("[Debug] {0}", String.Format(message, arguments));
            _logger.DebugFormat(message, arguments);   
        }

        /// <summary>
        /// Logs an information message
        /// </summary>
        /// <param name="message">Message format</param>
        /// <param name="arguments">(Optional) Arguments for string formatting</param>
        public void Information(string message, params object[] arguments)
        {
            Console.WriteLine("[Information] {0}", String.Format(message, arguments));
            _logger.InfoFormat(message, arguments);
        }
    }
}
