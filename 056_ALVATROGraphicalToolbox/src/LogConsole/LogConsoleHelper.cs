using System;
using System.Collections.Generic;
using System.Data;
using ALVATRO.GraphicalToolbox.EventLogGrid;
using ALVATRO.GraphicalToolbox.Timestamp;
using ALVATRO.ToolPattern.Logging;
using ALVATRO.ToolPattern.Logging.Context;
using ALVATRO.ToolPattern.Logging.Service;

namespace ALVATRO.GraphicalToolbox.LogConsole
{
    /// <summary>
    /// Converts log records into grid rows and source rows into log records. A record's values are
    /// named as its columns: TimeStamp, Description (the message), Level, Category, EventId,
    /// ActivityId, LogSource, MachineName, ProcessName and UserName.
    /// </summary>
    internal static class LogConsoleHelper
    {
        private const string TimeStampField = "TimeStamp";
        private const string DescriptionField = "Description";
        private const string LevelField = "Level";
        private const string CategoryField = "Category";
        private const string EventIdField = "EventId";
        private const string ActivityIdField = "ActivityId";
        private const string LogSourceField = "LogSource";
        private const string MachineNameField = "MachineName";
        private const string ProcessNameField = "ProcessName";
        private const string UserNameField = "UserName";

        /// <summary>
        /// The columns of the default conversion, in display order.
        /// </summary>
        private static readonly string[] DefaultFields =
        {
            TimeStampField, LevelField, CategoryField, EventIdField, DescriptionField,
            ActivityIdField, LogSourceField, MachineNameField, ProcessNameField, UserNameField
        };

        /// <summary>
        /// Gets new, visible column preferences for the values of the default conversion; new
        /// instances on every read, as the grid numbers the preferences it appends.
        /// </summary>
        public static IEnumerable<FieldPreference> DefaultFieldPreferences
        {
            get
            {
                var result = new List<FieldPreference>(DefaultFields.Length);
                foreach (string field in DefaultFields)
                {
                    result.Add(new FieldPreference { FieldName = field, FieldLabel = field, Visible = true });
                }

                return result;
            }
        }

        /// <summary>
        /// Converts a log record into a grid row holding every value of the record under its own
        /// name.
        /// </summary>
        public static EventLogDataItem LogRecordToDefaultEventLogData(ILogRecord logRecord)
        {
            var item = new EventLogDataItem();
            foreach (KeyValuePair<string, object> value in GetValues(logRecord))
            {
                SetValue(item, value.Key, value.Value);
            }

            item.DataObject = logRecord;
            return item;
        }

        /// <summary>
        /// Converts a log record into a grid row holding only the mapped values: each mapping gives
        /// the name of a record value and the column (label) it is stored under.
        /// </summary>
        public static EventLogDataItem LogRecordToEventLogData(ILogRecord logRecord, IDictionary<string, string> fieldMappings)
        {
            var item = new EventLogDataItem();
            IDictionary<string, object> values = GetValues(logRecord);
            foreach (KeyValuePair<string, string> mapping in fieldMappings)
            {
                object value;
                if (values.TryGetValue(mapping.Key, out value))
                {
                    SetValue(item, string.IsNullOrEmpty(mapping.Value) ? mapping.Key : mapping.Value, value);
                }
            }

            item.DataObject = logRecord;
            return item;
        }

        /// <summary>
        /// Reads a log record from a source row: each column named as a record value sets that
        /// value (Description and Message both set the message); other columns are ignored.
        /// </summary>
        public static ILogRecord DataRowToLogRecord(DataRow row)
        {
            var context = new LogContext();
            var record = new LogRecord { Context = context };

            foreach (DataColumn column in row.Table.Columns)
            {
                object content = row[column];
                if (content == null || content == DBNull.Value)
                {
                    continue;
                }

                switch (column.ColumnName)
                {
                    case TimeStampField:
                        record.TimeStamp = content is DateTimeOffset ? (DateTimeOffset)content : new DateTimeOffset(Convert.ToDateTime(content));
                        break;
                    case LevelField:
                        LogLevel level;
                        if (content is LogLevel)
                        {
                            record.Level = (LogLevel)content;
                        }
                        else if (Enum.TryParse(content.ToString(), true, out level))
                        {
                            record.Level = level;
                        }
                        break;
                    case CategoryField:
                        record.Category = content.ToString();
                        break;
                    case EventIdField:
                        record.EventId = Convert.ToInt32(content);
                        break;
                    case ActivityIdField:
                        record.ActivityId = content.ToString();
                        break;
                    case LogSourceField:
                        record.LogSource = content.ToString();
                        break;
                    case DescriptionField:
                    case "Message":
                        record.Message = content.ToString();
                        break;
                    case MachineNameField:
                        context.MachineName = content.ToString();
                        break;
                    case ProcessNameField:
                        context.ProcessName = content.ToString();
                        break;
                    case UserNameField:
                        context.UserName = content.ToString();
                        break;
                    case "DomainName":
                        context.DomainName = content.ToString();
                        break;
                    case "UserDomainName":
                        context.UserDomainName = content.ToString();
                        break;
                }
            }

            return record;
        }

        private static IDictionary<string, object> GetValues(ILogRecord logRecord)
        {
            var values = new Dictionary<string, object>
            {
                { TimeStampField, logRecord.TimeStamp },
                { DescriptionField, string.IsNullOrEmpty(logRecord.Message) ? logRecord.MessageId : logRecord.Message },
                { LevelField, logRecord.Level.ToString() },
                { CategoryField, logRecord.Category },
                { EventIdField, logRecord.EventId },
                { ActivityIdField, logRecord.ActivityId },
                { LogSourceField, logRecord.LogSource }
            };

            if (logRecord.Context != null)
            {
                values.Add(MachineNameField, logRecord.Context.MachineName);
                values.Add(ProcessNameField, logRecord.Context.ProcessName);
                values.Add(UserNameField, logRecord.Context.UserName);
            }

            return values;
        }

        /// <summary>
        /// The time stamp and the description have their own properties on the row; every other
        /// value is stored under its column name.
        /// </summary>
        private static void SetValue(EventLogDataItem item, string column, object value)
        {
            switch (column)
            {
                case TimeStampField:
                    item.TimeStamp = new GmtTimestamp(((DateTimeOffset)value).UtcDateTime);
                    break;
                case DescriptionField:
                    item.Description = value == null ? string.Empty : value.ToString();
                    break;
                default:
                    item[column] = value;
                    break;
            }
        }
    }
}
