/*
 * Bridges the framework's log records to log4net. CanWrite maps the record's level to a log4net
 * level and asks that category's logger whether it is enabled. CreateLogEntry turns an ILogRecord
 * into a LoggingEvent, and WriteLog sends that event through the category's logger. Loggers come
 * from one repository, which is fetched and XML-configured the first time it is needed, and each
 * logger is cached per category in a dictionary guarded by a reader-writer lock. The category
 * reaches WriteLog only as the event's "category" property, so both branches of CreateLogEntry set
 * it.
 */
using log4net.Config;
using log4net.Core;
using log4net.Repository;
using log4net.Util;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using System.Threading;
using ALVATRO.ToolPattern.Logging;
using ALVATRO.ToolPattern.Logging.Context;

namespace ALVATRO.Framework.Logging.Adapters
{
    public class Log4NetAdapter : GenericLogAdapter<LoggingEvent>
    {
        /// <summary>
        /// Guards the loggers cache; GetLogger holds it in upgradeable mode, so only one thread at
        /// a time checks for a category and adds it.
        /// </summary>
        private readonly ReaderWriterLockSlim lockSlim = new ReaderWriterLockSlim();

        /// <summary>
        /// Set by CheckRepository when first needed and reused after that.
        /// </summary>
        private ILoggerRepository repository = null;
        /// <summary>
        /// Category-to-logger cache, created by GetLogger on its first lookup.
        /// </summary>
        private Dictionary<string, ILogger> loggers = null;

        /// <summary>
        /// Custom levels whose numeric values match log4net's built-in TRACE, DEBUG, INFO, WARN,
        /// ERROR and FATAL, from 20000 up to 110000. A threshold set in configuration by those
        /// names therefore filters these levels the same way, because IsEnabledFor compares the
        /// numbers.
        /// </summary>
        private static readonly Level Trace = new Level(level: 20000,
                                                        levelName: "Trace",
                                                        displayName: "level-1");
        private static readonly Level Debug = new Level(level: 30000,
                                                        levelName: "Debug",
                                                        displayName: "level-2");
        private static readonly Level Information = new Level(level: 40000,
                                                              levelName: "Information",
                                                              displayName: "level-3");
        private static readonly Level Warning = new Level(level: 60000,
                                                          levelName: "Warning",
                                                          displayName: "level-4");
        private static readonly Level Error = new Level(level: 70000,
                                                        levelName: "Error",
                                                        displayName: "level-5");
        private static readonly Level Fatal = new Level(level: 110000,
                                                        levelName: "Fatal",
                                                        displayName: "level-6");

        public override bool CanWrite(LogLevel level, string category)
        {
            var mappedLevel = GetLevel(level);
            // Unmapped levels become Level.Off, and the && stops before GetLogger, so no logger is
            // created or cached for them.
            return mappedLevel != Level.Off && GetLogger(category: category).IsEnabledFor(mappedLevel);
        }

        protected override LoggingEvent CreateLogEntry(ILogRecord record)
        {
            LoggingEventData data = new LoggingEventData()
            {
                TimeStampUtc = record.TimeStamp.UtcDateTime,
                LoggerName = record.LogSource,
                Level = GetLevel(level: record.Level)
            };

            // Without a formatter, record details go into separate event properties; with one, the
            // whole record becomes the message text and only the category is kept as a property.
            if (!this.SupportFormatting())
            {
                data.Properties = new PropertiesDictionary();

                data.Properties["category"] = record.Category;
                data.Properties["sequenceId"] = record.SequenceId;
                data.Properties["eventId"] = record.EventId;
                data.Properties["activityId"] = record.ActivityId;

                data.Message = record.Message;
                if (!String.IsNullOrEmpty(record.MessageId))
                {
                    data.Properties["messageId"] = record.MessageId;
                }
                // Joins the parameters with commas and no trailing comma. For {"a", 2, "c"} the
                // loop appends "a," and "2,", then the last element adds "c", giving "a,2,c". A
                // single parameter skips the loop.
                if (record.MessageParams != null && record.MessageParams.Length > 0)
                {
                    StringBuilder builder = new StringBuilder();
                    for (int i = 0; i < record.MessageParams.Length - 1; i++)
                    {
                        builder.Append(record.MessageParams[i]);
                        builder.Append(',');
                    }
                    builder.Append(record.MessageParams[record.MessageParams.Length - 1]);

                    data.Properties["messageParams"] = builder.ToString();
                }

                ILogContext context = record.Context;
                if (context != null)
                {
                    data.Domain = context.DomainName;
                    if (context.Extensions != null)
                    {
                        // Each extension becomes a property under its Key, and a later extension
                        // with the same key overwrites an earlier one. An extension keyed
                        // "category" replaces the category that WriteLog uses to choose the
                        // logger.
                        foreach (var item in context.Extensions)
                        {
                            if (item is ErrorExtension)
                            {
                                // When there are several ErrorExtensions, the last one's message
                                // is the exception string that remains.
                                data.ExceptionString = (item as ErrorExtension).ErrorMessage;
                            }
                            data.Properties[item.Key] = item.Message;

                        }
                    }
                }
            }
            else
            {
                data.Message = this.FormatLog(record);
                data.Properties = new PropertiesDictionary();
                // Kept so that WriteLog can still find the category's logger when the whole record
                // is formatted into the message.
                data.Properties["category"] = record.Category;
            }
            return new LoggingEvent(data: data);
        }

        /// <summary>
        /// Any LogLevel value not listed here maps to Level.Off, which CanWrite treats as not
        /// writable.
        /// </summary>
        private static Level GetLevel(LogLevel level)
        {
            switch (level)
            {
                case LogLevel.All:
                    return Level.All;
                case LogLevel.Information:
                    return Information;
                case LogLevel.Trace:
                    return Trace;
                case LogLevel.Debug:
                    return Debug;
                case LogLevel.Warning:
                    return Warning;
                case LogLevel.Error:
                    return Error;
                case LogLevel.Fatal:
                    return Fatal;
                default:
                    return Level.Off;
            }
        }

        protected override void WriteLog(LoggingEvent entry)
        {
            // Makes sure the configuration has been loaded before the first write. The event is
            // written through the logger of its category, the one CanWrite checks; its logger name
            // stays the record's source.
            this.CheckRepository();
            // A category property that is missing or not a string reads as null, and GetLogger
            // then falls back to the adapter's type name.
            this.GetLogger(category: entry.Properties["category"] as string).Log(entry);
        }

        protected override void WriteInternal(LoggingEvent entry)
        {
            //To log internal message
            log4net.Util.LogLog.Error(source: this.GetType(), 
                                      message: entry.RenderedMessage, 
                                      exception: entry.ExceptionObject);
        }

        private ILogger GetLogger(string category)
        {
            // Null and empty categories share one logger named after the runtime type, for example
            // "ALVATRO.Framework.Logging.Adapters.Log4NetAdapter".
            if (String.IsNullOrEmpty(category))
            {
                category = this.GetType().FullName;
            }

            // Upgradeable mode still lets plain readers in but admits only one upgradeable holder
            // at a time. Because of that, the check-then-add below cannot interleave with another
            // GetLogger call.
            lockSlim.EnterUpgradeableReadLock();
            try
            {
                if (this.loggers == null)
                {
                    lockSlim.EnterWriteLock();
                    this.loggers = new Dictionary<string, ILogger>();
                    lockSlim.ExitWriteLock();
                }

                if (!this.loggers.ContainsKey(category))
                {
                    // The repository has to exist before the first logger can be taken from it.
                    this.CheckRepository();

                    ILogger logger = this.repository.GetLogger(category);

                    lockSlim.EnterWriteLock();
                    this.loggers.Add(key: category, value: logger);
                    lockSlim.ExitWriteLock();
                }

                // Read while the lock is still held, so no other thread adds a category meanwhile.
                return this.loggers[category];
            }
            finally
            {
                lockSlim.ExitUpgradeableReadLock();
            }
        }

        private void CheckRepository()
        {
            if (this.repository == null)
            {
                // GetCallingAssembly gives the assembly of the method that called CheckRepository.
                // XmlConfigurator then loads the log4net section of the application's config file
                // into that repository.
                this.repository = LoggerManager.GetRepository(Assembly.GetCallingAssembly());
                XmlConfigurator.Configure(repository: this.repository);
            }
        }
    }
}
