/*
 * Writes each message to the console, prefixed with its level, and to a log4net logger that is
 * configured from the application's XML configuration when the instance is built. The Error and
 * Warning overloads that take raiseEvent also publish the formatted text as an infinite-duration
 * UserLog event through ApplicationContext.EventManager. That event is tagged with the calling
 * assembly's name.
 */
using System;
using System.Reflection;
using log4net.Core;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Application;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Event;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Application
{
    /// <summary>
    /// The logger for PSx Common.
    /// </summary>
    public class CommonLogger : Interface.Application.ILogger
    {
        public CommonLogger()
        {
            // Runs in every constructor, so each new CommonLogger reloads the log4net
            // configuration.
            log4net.Config.XmlConfigurator.Configure();
            // log4net names this logger after CommonLogger's full type name.
            _logger = log4net.LogManager.GetLogger(typeof(CommonLogger));
        }

        public void Error(string message, params object[] arguments)
        { 
            // string.Format parses braces even with no arguments, so a stray brace in message
            // throws FormatException.
            Console.WriteLine("[Error] {0}", string.Format(message, arguments));
            _logger.ErrorFormat(message, arguments);
        }

        public void Warning(string message, params object[] arguments)
        {
            Console.WriteLine("[Warning] {0}", string.Format(message, arguments));
            _logger.WarnFormat(message, arguments);
        }

        /// <summary>
        /// As Error and Warning above; with raiseEvent the message is also raised as a "UserLog" event, as
        /// Helper.File.Log does.
        /// </summary>
        public void Error(string message, bool raiseEvent, params object[] arguments)
        {
            Error(message, arguments);
            // GetCallingAssembly is evaluated in this method, so it names the assembly of whoever
            // called this overload.
            if (raiseEvent) RaiseEvent(string.Format(message, arguments), Assembly.GetCallingAssembly().GetName().Name, EventType.Error);
        }

        public void Warning(string message, bool raiseEvent, params object[] arguments)
        {
            Warning(message, arguments);
            if (raiseEvent) RaiseEvent(string.Format(message, arguments), Assembly.GetCallingAssembly().GetName().Name, EventType.Warning);
        }

        private static void RaiseEvent(string issue, string callingAssembly, EventType eventType)
        {
            // InfiniteDuration keeps the watchdog from clearing it by time. It is stored only if
            // some subscribed pattern matches its path.
            ApplicationContext.EventManager.Raise(new Event.Event { Message = issue, Family = "UserLog", ModuleName = callingAssembly, Type = eventType, Duration = Event.Event.InfiniteDuration });
        }

        public void Debug(string message, params object[] arguments)
        {
            Console.WriteLine("[Debug] {0}", string.Format(message, arguments));
            _logger.DebugFormat(message, arguments);
        }

        public void Information(string message, params object[] arguments)
        {
            Console.WriteLine("[Information] {0}", string.Format(message, arguments));
            _logger.InfoFormat(message, arguments);
        }

        private log4net.ILog _logger;
    }
}
