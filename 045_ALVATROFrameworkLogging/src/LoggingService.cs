/*
 * Implements the logging service by pairing a controller, which reaches the log adapters, with an
 * inner LoggingServiceBase subclass that holds the default level and the log event. Built from
 * configuration, it creates each configured adapter type and gives those that support formatting a
 * formatter of the configured kind. It attaches the ones that are repository extensions to an
 * ExtensibleLogRepository. Records reach the inner service through Write, and its WriteLog
 * override hands them back to the host and on to the controller's Add. IsEnabledFor asks the
 * controller for adapters that can write the given level and category.
 */
using ALVATRO.Framework.Logging.Controllers;
using ALVATRO.Framework.Logging.Data;
using ALVATRO.Framework.Logging.Exceptions;
using ALVATRO.Framework.Logging.Formatting;
using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.ComponentModel;
using ALVATRO.ToolPattern.Configuration;
using ALVATRO.ToolPattern.Logging;
using ALVATRO.ToolPattern.Logging.Configuration;
using ALVATRO.ToolPattern.Logging.Formatting;
using ALVATRO.ToolPattern.Logging.Service;
using ALVATRO.ToolPattern.ServiceModel;
using System;
using System.Linq;

namespace ALVATRO.Framework.Logging
{
    public class LoggingService : ServiceBase, ILoggingService
    {
        #region P&I

        /// <summary>
        /// Both constructors create this, and the LogEvent accessors forward to it, so it must
        /// exist before any handler is added.
        /// </summary>
        private readonly LoggingServiceInternal internalService;

        private ILoggingController loggingController;
        public ILoggingController LoggingController
        {
            get { return this.loggingController; }
        }

        public event EventHandler<LogEventArgs> LogEvent
        {
            add { this.internalService.LogEvent += value; }
            remove { this.internalService.LogEvent -= value; }
        }

        #endregion P&I

        #region Construction

        private LoggingService(IConfigurationAccessor accessor)
        {
            Requires.NotNull(accessor, "accessor");

            var section = accessor.GetSection<LoggingServiceSection>("loggingService", true);
            
            // This must come before InitializeFromConfiguration, which calls SetDefaultLevel on
            // the inner service; the level is then set again once loading succeeds.
            this.internalService = new LoggingServiceInternal(this);
            this.loggingController = InitializeFromConfiguration(section);
            this.internalService.SetDefaultLevel(section.DefaultLevel);
        }

        public LoggingService():this(ApplicationConfigurationAccessor.Current)
        {
        }

        /// <summary>
        /// This constructor reads no configuration, so the default level is not set here.
        /// </summary>
        public LoggingService(ILoggingController loggingController)
        {
            Requires.NotNull(loggingController, "loggingController");

            this.loggingController = loggingController;
            this.internalService = new LoggingServiceInternal(this);
        }

        #endregion Construction

        #region ILoggingService Members

        public void Write(ILogRecord record)
        {
            this.internalService.Write(record);
        }

        public bool IsEnabledFor(LogLevel level, string category)
        {
            return this.internalService.IsEnabledFor(level, category);
        }

        public void SetDefaultLevel(LogLevel level)
        {
            this.internalService.SetDefaultLevel(level);
        }

        #endregion ILoggingService Members

        #region Private Members

        private ILoggingController InitializeFromConfiguration(LoggingServiceSection section)
        {
            // Adapters are attached as extensions, and ExtensibleLogRepository returns them from
            // LoadAll only when queried by adapter type.
            var repository = new ExtensibleLogRepository();
            try
            {
                this.SetDefaultLevel(section.DefaultLevel);

                foreach (LogAdapterElement element in section.LogAdapters)
                {
                    // Activator.CreateInstance needs a public parameterless constructor; any
                    // failure in this loop is rethrown as ServiceLoadException.
                    object instance = Activator.CreateInstance(element.Type);

                    var loggingExtension = instance as IExtension<ExtensibleLogRepository>;
                    // Instances that are not repository extensions are created and then dropped.
                    if (loggingExtension != null)
                    {
                        var formattingAdapter = instance as Formatting.ISupportFormatting;
                        if (formattingAdapter != null)
                        {
                            ILogFormatter formatter = null;
                            // A formatter type that none of these cases match leaves the formatter
                            // null.
                            switch (element.FormatterType)
                            {
                                case FormatterType.Binary:
                                    formatter = new Formatting.BinaryFormatter();
                                    break;
                                case FormatterType.DelimitedText:
                                    formatter = new Formatting.DelimitedTextFormatter();
                                    break;
                                case FormatterType.Xml:
                                    formatter = new Formatting.XmlFormatter();
                                    break;
                            }
                            formattingAdapter.Formatter = formatter;
                        }

                        repository.Extensions.Add(loggingExtension);
                    }
                }
            }
            catch (Exception ex)
            {
                throw ExceptionFactory.ServiceLoadException(this, ex);
            }

            return new LoggingController(repository);
        }

        #endregion Private Members

        #region LoggingServiceInternal

        internal class LoggingServiceInternal : LoggingServiceBase
        {
            private readonly LoggingService host;

            public LoggingServiceInternal(LoggingService host)
            {
                this.host = host;
            }

            public override bool IsEnabledFor(LogLevel level, string category)
            {
                // A level that compares lower than the default returns false before any adapter is
                // queried.
                if (this.DefaultLevel > level)
                    return false;

                // With the configured repository, this condition runs against the attached
                // adapters, so the level is enabled when at least one adapter accepts the level
                // and category.
                System.Linq.Expressions.Expression<Func<Adapters.ILogAdapter, bool>> whereCondition = adapter => adapter.CanWrite(level, category);

                return this.host.LoggingController.GetAll(whereCondition).FirstOrDefault() != null;
            }

            protected override void WriteLog(ILogRecord record)
            {
                // Sends the record back to the host so it reaches the controller.
                host.WriteRecord(record);
            }
        }

        #endregion LoggingServiceInternal

        private void WriteRecord(ILogRecord record)
        {
            // With the configured repository, Add ends in ExtensibleLogRepository.WriteRecord,
            // which raises LogWriteRequest rather than calling the adapters directly.
            this.loggingController.Add(record);
        }
    }
}
