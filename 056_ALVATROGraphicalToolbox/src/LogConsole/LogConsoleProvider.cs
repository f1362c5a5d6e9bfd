/*
 * Builds a log console screen from configuration: a title, grid columns, a live feed from the
 * logging service and an optional one-time load of stored records through a log analysis plugin.
 * Initialize runs settings, title, live service, stored source and screen controller in that
 * order. The live-service step comes first because the source load reuses its mappings and
 * interceptor to filter stored rows with the same patterns as live ones. Both kinds of record are
 * appended to the same view model, and Refresh rebuilds columns, feed and rows on the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ALVATRO.GraphicalToolbox.EventLogGrid;
using ALVATRO.GraphicalToolbox.LogConsole.Screens;
using ALVATRO.GraphicalToolbox.LogConsole.ScreenControllers;
using ALVATRO.GraphicalToolbox.LogConsole.Settings;
using ALVATRO.GraphicalToolbox.Timestamp;
using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.ComponentModel;
using ALVATRO.ToolPattern.Localization;
using ALVATRO.ToolPattern.Logging;
using ALVATRO.ToolPattern.Logging.Analysis;
using ALVATRO.ToolPattern.Logging.Analysis.Engine;
using ALVATRO.ToolPattern.Logging.Analysis.Exceptions;
using ALVATRO.ToolPattern.Logging.Analysis.Plugin;
using ALVATRO.ToolPattern.Presentation;
using ALVATRO.ToolPattern.Presentation.ScreenControllers;
using CommonServiceLocator;
using System.Data;

namespace ALVATRO.GraphicalToolbox.LogConsole
{
    public class LogConsoleProvider : DisposableBase, ILogConsole
    {

        #region properties ------------------------------------------------------------------
        private ILogConsoleScreenController controller;
        private ILoggingInterceptor interceptor;
        // mapping from log record to data item
        private Dictionary<string, string> logServiceFieldMappings;

        /// <summary>
        /// IsInitialized gates lazy initialization in Show and Refresh; IsServiceInitialized is
        /// always true after a run, and IsSourceInitialized turns false only when the plugin raises
        /// LogAnalysisPluginException.
        /// </summary>
        public bool IsInitialized { get; private set; }
        public bool IsServiceInitialized { get; private set; }
        public bool IsSourceInitialized { get; private set; }

        public IQueryContextDefinition QueryContextDefinition { get; private set; }

        public IContextManager ContextManager { get; private set; }
        public ILogAnalysisService LogAnalysisService { get; private set; }

        public ILocalizedData Title
        {
            // Forwards to the controller's view model, which exists from construction, so Title
            // can be read or set before Initialize.
            get { return controller.LogConsoleViewModel.Title; }
            set { controller.LogConsoleViewModel.Title = value; }
        }

        public ILogConsoleSettings Settings { get; set; }

        public ILogConsoleSettingsProvider SettingsProvider { get; private set; }
        public IServiceLocator ServiceLocator { get; private set; }

        #endregion

        #region constructors ------------------------------------------------------------------

        public LogConsoleProvider(IServiceLocator serviceLocator, ILogConsoleSettingsProvider logConsoleSettingsProvider)
        {

            Requires.NotNull(serviceLocator, "serviceLocator");
            Requires.NotNull(logConsoleSettingsProvider, "logConsoleSettingsProvider");

            ServiceLocator = serviceLocator;
            SettingsProvider = logConsoleSettingsProvider;
            // Each provider resolves its own screen controller; the view model behind Title and
            // the grid comes from it.
            controller = serviceLocator.GetInstance<ILogConsoleScreenController>();
        }

        #endregion

        #region methods ------------------------------------------------------------------
        public void Initialize()
        {
            // A console created without settings, for example straight from the locator, takes the
            // first configured entry.
            if (Settings == null)
            {
                InitializeSettings();
            }

            // The title is only replaced when both resource key and name are set; otherwise the
            // view model keeps its current title.
            if (!string.IsNullOrEmpty(Settings.ResourceKey) && !string.IsNullOrEmpty(Settings.ResourceName))
            {
                Title = ServiceLocator.GetInstance<ILocalizationProvider>().GetLocalizedData(Settings.ResourceKey, Settings.ResourceName);
            }

            // Must run before ConfigureLogSource, because InitializePlugin filters stored rows
            // with the mappings and interceptor set up here.
            IsServiceInitialized = ConfigureLogService();

            IsSourceInitialized = ConfigureLogSource();

            InitializeScreenController();

            IsInitialized = true;
        }


        private bool ConfigureLogService()
        {
            // Without a LogService section no interceptor is created and no live records appear,
            // yet the method still reports success.
            if (Settings.LogService != null)
            {
                // setup the selectable event log field list columns
                InitializeLogServiceFieldPreferences();

                // setup the interceptor
                InitializeInterceptor();
            }

            return true;
        }

        private void InitializeLogServiceFieldPreferences()
        {
            IEnumerable<FieldPreference> fieldPreferences;

            // initialize the field preferences with the mappings setting
            if (Settings.LogService.FieldMappings != null)
            {
                fieldPreferences = GetFieldPreferencesFromFieldMappings(Settings.LogService.FieldMappings);
                // ToDictionary throws ArgumentException if two mappings share a FieldName.
                logServiceFieldMappings = Settings.LogService.FieldMappings.ToDictionary(el => el.FieldName, el => el.FieldLabel);
            }
            // else use default field preferences
            else
            {
                // Without mappings the dictionary is not set here, so live records go through the
                // default conversion and stored rows are not filtered.
                fieldPreferences = LogConsoleHelper.DefaultFieldPreferences;
            }
            // append field perferences (field list columns)
            controller.LogConsoleViewModel.Model.AppendFieldPreferences(fieldPreferences);
        }

        private void InitializeInterceptor()
        {
            // A new interceptor per configuration run; Refresh disposes the previous one before
            // this runs again.
            interceptor = new LoggingInterceptor(ServiceLocator.GetInstance<ILoggingService>());
            if (Settings.LogService.RecordFilter != null)
            {
                // Both overloads end by subscribing to the logging service; the filter overload
                // first compiles the configured patterns, while the plain one lets every record
                // through.
                interceptor.Initialize(Settings.LogService.RecordFilter);
            }
            else
            {
                interceptor.Initialize();
            }

            // bind the log service interceptor up
            interceptor.LogEvent += new EventHandler<LogEventArgs>(Interceptor_LogEvent);
        }
        private bool ConfigureLogSource()
        {
            try
            {
                if (Settings.LogSource != null)
                {
                    // Analysis services are resolved only when a LogSource section exists.
                    ContextManager = ServiceLocator.GetInstance<IContextManager>();
                    LogAnalysisService = ServiceLocator.GetInstance<ILogAnalysisService>();

                    InitializeLogSourceFieldPreferences();

                    InitializePlugin();
                }
            }
            catch (LogAnalysisPluginException lape)
            {
                // Only plugin failures are caught and logged; other exceptions, such as the
                // InvalidOperationException for an unknown plugin, propagate out of Initialize or
                // Refresh.
                Logger.Error(LogConstants.LogSource, 10, "Error when initializing log source", string.Empty, lape);
                return false;
            }

            return true;
        }

        private void InitializeLogSourceFieldPreferences()
        {
            // Unlike the log service, no default columns are added when the source has no
            // mappings.
            if (Settings.LogSource.FieldMappings != null)
            {
                IList<FieldPreference> fieldPreferences = GetFieldPreferencesFromFieldMappings(Settings.LogSource.FieldMappings);
                controller.LogConsoleViewModel.Model.AppendFieldPreferences(fieldPreferences);
            }
        }

        private void InitializePlugin()
        {
            // get the type of the plugin
            var contextType = Type.GetType(Settings.LogSource.PluginType);
            // get the context from contextype
            QueryContextDefinition = ContextManager.QueryContextDefinitions.FirstOrDefault(c => c.ContextType == contextType);
            // Type.GetType returns null for a type name it cannot resolve; when no context
            // definition matches the resolved type, the whole initialization fails here.
            if (QueryContextDefinition == null)
            {
                throw new InvalidOperationException("Could not find plugin");
            }
            // A source without mappings yields no fields, so each row becomes an item holding only
            // the empty default Description.
            var fields = GetFieldsFromFieldMappings(Settings.LogSource.FieldMappings ?? Enumerable.Empty<IFieldMappingSettings>());

            string SourceUri = string.Empty;
            // Placeholders of the form ${NAME} in the configured URI are replaced by environment
            // variables before the plugin context is created.
            SourceUri = ParseUri(Settings.LogSource.SourceUri);
            //using LogAnalysis API
            DataTable dt = LogAnalysisService.GetAll(
                QueryContextDefinition.CreateContext(SourceUri, QueryContextDefinition.GetPluginProperties())
                , datarow => true);

            // convert to EventLogDataItem
            foreach (DataRow row in dt.Rows)
            {
                // to append or not to append that is the question
                bool needAppendItem = true;
                var item = DataRowToEventLogDataItem(row, fields);
                // if filtering is needed
                if (logServiceFieldMappings != null)
                {
                    // The row is turned into a log record so that the same IsLogRecordMatch used
                    // for live events decides; with no interceptor every row is kept.
                    var record = LogConsoleHelper.DataRowToLogRecord(row);

                    // filtered by our matching algorithm
                    if (interceptor != null)
                    {
                        needAppendItem = interceptor.IsLogRecordMatch(record);
                    }
                }

                // only append the item if it is needed
                if (needAppendItem)
                {
                    controller.LogConsoleViewModel.Model.AppendLog(item);
                }
            }
        }

        private string ParseUri(string uri)
        {
            // Matches a dollar sign and braces around a name of letters, digits and underscores,
            // e.g. ${LOG_ROOT}.
            var pattern = @"(?<env>\$\{[A-Za-z0-9_]+\})";
            var regex = new System.Text.RegularExpressions.Regex(pattern, System.Text.RegularExpressions.RegexOptions.Compiled);

            // String.Copy throws ArgumentNullException when the configured URI is null.
            string result = String.Copy(uri);
            var match = regex.Match(result);
            if (match.Success)
            {
                var captures = match.Groups["env"].Captures;
                for (int i = 0; i < captures.Count; i++)
                {
                    // Substring(2, Length - 3) strips the leading "${" and trailing "}": for
                    // "${LOG_ROOT}" (11 characters) it takes 8 characters from index 2, giving
                    // LOG_ROOT.
                    var environmentVariableValue = Environment.GetEnvironmentVariable(captures[i].Value.Substring(2, captures[i].Value.Length - 3));

                    // An unset or empty variable leaves the placeholder in the URI unchanged.
                    if (!string.IsNullOrEmpty(environmentVariableValue))
                    {
                        result = result.Replace(captures[i].Value, environmentVariableValue);
                    }
                }
            }
            
            return result;
        }

        private void InitializeSettings()
        {
            //find log console settings by name
            Settings = SettingsProvider.GetAllSettings().FirstOrDefault();

            //throw exception if none found
            if (Settings == null)
            {
                throw ExceptionBuilder.InvalidOperation("No log console settings exist in configuration file");
            }
        }

        /// <summary>
        /// RegionName is set before Execute so later ShowLogConsole and HideLogConsole target the
        /// configured region; the cast throws InvalidCastException if the resolved controller does
        /// not derive from ScreenController.
        /// </summary>
        private void InitializeScreenController()
        {
            //assign the region name of this log console
            controller.RegionName = Settings.RegionName;
            ((ScreenController)controller).Execute();
        }

        /// <summary>
        /// Runs on the logging service's thread. The appended item comes from the mapped conversion
        /// when mappings are set, otherwise from the default conversion.
        /// </summary>
        private void Interceptor_LogEvent(object sender, LogEventArgs e)
        {
            // map to the new log record (data item)
            if (logServiceFieldMappings != null)
            {
                controller.LogConsoleViewModel.Model.AppendLog(LogConsoleHelper.LogRecordToEventLogData(e.LogRecord, logServiceFieldMappings));
            }
            // map to the old log record
            else
            {
                controller.LogConsoleViewModel.Model.AppendLog(LogConsoleHelper.LogRecordToDefaultEventLogData(e.LogRecord));
            }

        }
        #endregion
        
        #region ILogConsole Members
        public void Show()
        {
            // Show initializes lazily, so a console that did not go through the manager still
            // works on its first Show.
            if (!IsInitialized)
            {
                Initialize();
            }

            controller.ShowLogConsole();
        }

        public void Hide()
        {
            // Before initialization nothing has been placed on screen, so Hide does nothing.
            if (IsInitialized)
            {
                controller.HideLogConsole();
            }
        }

        public void Refresh()
        {
            //check if we're on the correct thread
            if (UIDispatcher.Current.CheckAccess())
            {
                //if not initialized call init instead
                if (!IsInitialized)
                {
                    // An uninitialized console gets the full initialization, including title and
                    // screen controller, and skips the reset below.
                    Initialize();
                    return;
                }

                //Remove and disconnect interceptor
                if (interceptor != null)
                {
                    // Disposing removes the logging service subscription, so no live record
                    // arrives while the rows are cleared; ConfigureLogService creates a new
                    // interceptor.
                    interceptor.Dispose();
                    interceptor = null;
                }
                 //Clear the preferences
                controller.LogConsoleViewModel.Model.EventLogGridModelView.FieldPreferences = Enumerable.Empty<FieldPreference>();
                //Clear the event log
                controller.LogConsoleViewModel.Model.EventLogGridModelView.EventLogData.Clear();

                // Settings, title and screen controller are not reloaded; only columns, live feed
                // and stored rows are rebuilt from the current Settings.
                IsServiceInitialized = ConfigureLogService();
                IsSourceInitialized = ConfigureLogSource();
            }
            //if we're not on the correct thread, reinvoke on the correct one
            else
            {
                UIDispatcher.Current.Invoke(new Action(Refresh));
            }
        }
        #endregion

        #region private methods ------------------------------------------------------------------
        private static IList<FieldPreference> GetFieldPreferencesFromFieldMappings(IEnumerable<IFieldMappingSettings> mappings)
        {
            // Count() enumerates the mappings once just to size the list; each mapping becomes a
            // visible column with its label and width.
            var result = new List<FieldPreference>(mappings.Count());

            foreach (var mapping in mappings)
            {
                result.Add(new FieldPreference()
                {
                    FieldName = mapping.FieldName,
                    FieldLabel = mapping.FieldLabel,
                    FieldWidth = mapping.FieldWidth,
                    Visible = true
                });
            }

            return result;
        }

        private static IList<IField> GetFieldsFromFieldMappings(IEnumerable<IFieldMappingSettings> mappings)
        {
            var result = new List<IField>(mappings.Count());

            foreach (var mapping in mappings)
            {
                // Type.GetType gives null for a type name it cannot resolve, so such a field
                // carries a null type.
                result.Add(new Field(mapping.FieldName, mapping.FieldLabel, Type.GetType(mapping.FieldType)));
            }

            return result;
        }

        private static EventLogDataItem DataRowToEventLogDataItem(DataRow row, IEnumerable<IField> fields)
        {
            var item = new EventLogDataItem();

            foreach (var field in fields)
            {
                // The display name, when present, picks the target: "TimeStamp" and "Description"
                // fill fixed properties and any other name becomes an indexer entry, while the
                // value is always read by the column Name.
                var actualName = string.IsNullOrEmpty(field.DisplayName) ? field.Name : field.DisplayName;

                // DataRow throws ArgumentException when the table has no column of that name.
                var content = row[field.Name];

                switch (actualName)
                {
                    case "TimeStamp":

                        if (content is DateTimeOffset)
                        {
                            var dateTimeOffset = (DateTimeOffset)content;
                            // For example 10:00 at +02:00 is stored as 08:00 UTC.
                            item.TimeStamp = new GmtTimestamp(dateTimeOffset.UtcDateTime);
                        }
                        else
                        {
                            var datetime = System.Convert.ToDateTime(content);
                            // ToUniversalTime treats Local and Unspecified values as local time
                            // and leaves Utc values unchanged.
                            item.TimeStamp = new GmtTimestamp(datetime.ToUniversalTime());
                        }

                        break;
                    case "Description":
                        item.Description = content.ToString();
                        break;
                    default:
                        // A field displayed as "Note" lands in the note entry, so HasNotes becomes
                        // true for non-empty text.
                        item[actualName] = row[field.Name];
                        break;
                }
            }

            return item;
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// The interceptor is disposed here, which removes its logging service subscription.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (interceptor != null)
                {
                    // The handler is detached before disposing, so the interceptor keeps no
                    // reference back to this provider.
                    interceptor.LogEvent -= Interceptor_LogEvent;
                    interceptor.Dispose();
                    interceptor = null;
                }
                Disposable.Dispose(controller);
            }
        }

        #endregion
    }
}
