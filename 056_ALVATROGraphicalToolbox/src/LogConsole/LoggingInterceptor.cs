/*
 * Filters records from the logging service with regular expressions taken from filter settings and
 * re-raises the matching ones through its own LogEvent. Initialize compiles a regex for every
 * non-empty pattern and then subscribes to the service; a field without a pattern places no
 * constraint on records. IsLogRecordMatch is also called directly to filter records that never
 * came through the service. Dispose removes only the service subscription.
 */
using System;
using System.Text.RegularExpressions;
using ALVATRO.GraphicalToolbox.LogConsole.Settings;
using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.Logging;

namespace ALVATRO.GraphicalToolbox.LogConsole
{
    public class LoggingInterceptor : ILoggingInterceptor, IDisposable
    {
        #region properties ------------------------------------------------------------------
        public ILoggingService LoggingService { get; private set; }

        /// <summary>
        /// Null means no pattern was configured for that field; these are set only in
        /// Initialize(ILogRecordFilter).
        /// </summary>
        private Regex activityIdRegex;
        private Regex categoryRegex;
        private Regex levelRegex;

        /// <summary>
        /// These five and the event id pattern are checked only for records that have a Context.
        /// </summary>
        private Regex domainNameRegex;
        private Regex machineNameRegex;
        private Regex processNameRegex;
        private Regex userDomainNameRegex;
        private Regex userNameRegex;

        private Regex eventIdRegex;

        /// <summary>
        /// Compiled costs more at construction but matches faster, which suits patterns tested
        /// against every logged record.
        /// </summary>
        private readonly RegexOptions regexOptions = RegexOptions.Compiled;

        #endregion

        #region constructors ------------------------------------------------------------------
        public LoggingInterceptor(ILoggingService loggingService)
        {
            Requires.NotNull(loggingService, "loggingService");

            LoggingService = loggingService;
        }

        #endregion

        #region methods ------------------------------------------------------------------
        public void Initialize()
        {
            // Until something subscribes to LogEvent, matching records are dropped in OnLogEvent
            // rather than queued.
            LoggingService.LogEvent += OnLogEvent;
        }

        public void Initialize(ILogRecordFilter logRecordSettings)
        {
            // A null filter behaves like the parameterless overload: every record passes.
            if (logRecordSettings != null)
            {
                if (!string.IsNullOrEmpty(logRecordSettings.ActivityIdPattern))
                {
                    activityIdRegex = new Regex(logRecordSettings.ActivityIdPattern, regexOptions);
                }
                if (!string.IsNullOrEmpty(logRecordSettings.CategoryPattern))
                {
                    categoryRegex = new Regex(logRecordSettings.CategoryPattern, regexOptions);
                }
                if (!string.IsNullOrEmpty(logRecordSettings.LevelPattern))
                {
                    levelRegex = new Regex(logRecordSettings.LevelPattern, regexOptions);
                }
                if (!string.IsNullOrEmpty(logRecordSettings.DomainNamePattern))
                {
                    domainNameRegex = new Regex(logRecordSettings.DomainNamePattern, regexOptions);
                }
                if (!string.IsNullOrEmpty(logRecordSettings.MachineNamePattern))
                {
                    machineNameRegex = new Regex(logRecordSettings.MachineNamePattern, regexOptions);
                }
                if (!string.IsNullOrEmpty(logRecordSettings.ProcessNamePattern))
                {
                    processNameRegex = new Regex(logRecordSettings.ProcessNamePattern, regexOptions);
                }
                if (!string.IsNullOrEmpty(logRecordSettings.UserDomainNamePattern))
                {
                    userDomainNameRegex = new Regex(logRecordSettings.UserDomainNamePattern, regexOptions);
                }
                if (!string.IsNullOrEmpty(logRecordSettings.UserNamePattern))
                {
                    userNameRegex = new Regex(logRecordSettings.UserNamePattern, regexOptions);
                }
                if (!string.IsNullOrEmpty(logRecordSettings.EventIdPattern))
                {
                    eventIdRegex = new Regex(logRecordSettings.EventIdPattern, regexOptions);
                }
            }

            // Subscription comes after the regexes are built, so no record is tested against a
            // partly built filter.
            Initialize();
        }

        private void OnLogEvent(object sender, LogEventArgs e)
        {
            //send to interceptor
            if (IsLogRecordMatch(e.LogRecord))
            {
                // The service's sender and arguments are forwarded unchanged.
                if (LogEvent != null)
                {
                    LogEvent(sender, e);
                }
            }
        }
        #endregion
        
        #region checking for matching ------------------------------------------------------------------
        
        public bool IsLogRecordMatch(ILogRecord logRecord)
        {
            // Every configured pattern must match. IsMatch searches anywhere in the text unless
            // the pattern is anchored, so CategoryPattern "Net" accepts "Network" while "^Net$"
            // does not. Regex.IsMatch throws ArgumentNullException for null input, so a set
            // pattern requires that field to be non-null.
            bool recordFieldsMatch = ((activityIdRegex == null || activityIdRegex.IsMatch(logRecord.ActivityId))
                && (categoryRegex == null || categoryRegex.IsMatch(logRecord.Category))
                && (levelRegex == null || levelRegex.IsMatch(logRecord.Level.ToString())));

            // Without a Context only activity id, category and level are tested, so the event id
            // pattern is ignored as well.
            if (logRecord.Context != null)
            {
                return (recordFieldsMatch
                    && (domainNameRegex == null || domainNameRegex.IsMatch(logRecord.Context.DomainName))
                    && (machineNameRegex == null || machineNameRegex.IsMatch(logRecord.Context.MachineName))
                    && (processNameRegex == null || processNameRegex.IsMatch(logRecord.Context.ProcessName))
                    && (userDomainNameRegex == null || userDomainNameRegex.IsMatch(logRecord.Context.UserDomainName))
                    && (userNameRegex == null || userNameRegex.IsMatch(logRecord.Context.UserName))
                    && (eventIdRegex == null || eventIdRegex.IsMatch(logRecord.EventId.ToString())));
            }

            return recordFieldsMatch;
        }
        #endregion
        
        #region ILoggingInterceptor Members

        public event EventHandler<LogEventArgs> LogEvent;

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            // Subscribers to LogEvent stay attached but receive nothing further once this handler
            // is gone.
            LoggingService.LogEvent -= OnLogEvent;
        }

        #endregion
    }
}
