/*
 * ILogger implementation that writes through log4net and, for errors and warnings, can also
 * publish an Event to the application's event manager. The constructor configures log4net from the
 * XML configuration and stores the logger in a static field shared by all instances, so each new
 * Log configures it again. Overloads that take arguments format the message with string.Format and
 * then delegate to the string versions.
 */
using System;
using System.IO;
using System.Reflection;
using log4net;
using log4net.Repository.Hierarchy;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Event;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Application;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Event;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Application;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Helper.File
{
    public class Log : ILogger
    {
        static ILog log = null;
        private IEventManager _eventManager;

        public Log()
        {
            log4net.Config.XmlConfigurator.Configure();
            log = LogManager.GetLogger(typeof(Log));
            _eventManager = ApplicationContext.EventManager;
        }

        public void Error(string errorText, bool raiseEvent = true)
        {
            if (log != null)
            {
                log.Error("ERROR: " + errorText);
                // Assembly.GetCallingAssembly supplies the event's module name; unlike Warning, no
                // event is raised here when the log4net logger is null.
                if (raiseEvent) RaiseEvent(errorText, Assembly.GetCallingAssembly().GetName().Name, EventType.Error);
            }
        }

        public void Error(string message, bool raiseEvent = true, params object[] arguments)
        {
            // string.Format throws a FormatException when the message holds brace placeholders
            // that do not match the arguments.
            Error(string.Format(message, arguments), raiseEvent);
        }

        public void Warning(string warningText, bool raiseEvent = true)
        {
            if (log != null) log.Warn("WARNING: " + warningText);
            if (raiseEvent) RaiseEvent(warningText, Assembly.GetCallingAssembly().GetName().Name, EventType.Warning);
        }

        public void Warning(string message, bool raiseEvent, params object[] arguments)
        {
            Warning(string.Format(message, arguments), raiseEvent);
        }

        public void Debug(string debugText)
        {
            // Debug and Information messages are written at log4net's Warn level with a text
            // prefix, and they never raise an event.
            if (log != null) log.Warn("DEBUG: " + debugText);
        }

        public void Error(string message, params Object[] arguments)
        {
            // The params-only overloads pass raiseEvent as false, so their formatted messages are
            // logged but never published as events.
            Error(message, false, arguments);
        }
        public void Warning(string message, params Object[] arguments)
        {
            Warning(string.Format(message, arguments), false);
        }
        public void Debug(string message, params Object[] arguments)
        {
            Debug(string.Format(message, arguments));
        }

        public void Information(string message, params Object[] arguments)
        {
            if (log != null) log.Warn("INFORMATION: " + message);
        }

        private void RaiseEvent(string issue, string callingAssembly = null, EventType eventType = EventType.Error)
        {
            // The event is given the UserLog family and InfiniteDuration, and its type carries the
            // level that raised it, Error or Warning.
            var evt = new Utilities.Event.Event()
            {
                Message = issue,
                Family = "UserLog",
                ModuleName = callingAssembly,
                Type = eventType,
                Duration = Utilities.Event.Event.InfiniteDuration
            };
            _eventManager.Raise(evt);
        }
    }
}
