namespace ALVATRO.ToolPattern.Logging.Service
{
    using System;

    using ALVATRO.ToolPattern.Logging.Context;

    [Serializable]
    public class LogRecord : ILogRecord
    {
        /// <summary>
        /// The timestamp of the log entry.
        /// </summary>
        public DateTimeOffset TimeStamp { get; set; }

        /// <summary>
        /// The log source name
        /// </summary>
        public string LogSource { get; set; }

        /// <summary>
        /// The log category.
        /// </summary>
        private string _category;

        /// <summary>
        /// Falls back to the level name while no category is set, and caches that name on first
        /// read.
        /// </summary>
        public string Category
        {
            get
            {
                if (string.IsNullOrEmpty(_category))
                {
                    _category = Level.ToString();
                }
                return _category;
            }
            set
            {
                _category = value;
            }
        }

        /// <summary>
        /// LogLevel.
        /// </summary>
        public LogLevel Level { get; set; }

        /// <summary>
        /// Log Event ID.
        /// </summary>
        public int EventId { get; set; }

        /// <summary>
        /// Sequence Id of the log entry
        /// </summary>
        public long SequenceId { get; set; }

        /// <summary>
        ///  Activity Id of the log entry
        /// </summary>
        private string _activityId;

        /// <summary>
        /// Never returns null; an unset id reads as an empty string.
        /// </summary>
        public string ActivityId
        {
            get
            {
                return _activityId ?? string.Empty;
            }
            set
            {
                _activityId = value;
            }
        }

        /// <summary>
        /// Log message.
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// Log message identifier for localization.
        /// </summary>
        public string MessageId { get; set; }

        /// <summary>
        /// Message parameters for localized message.
        /// </summary>
        public object[] MessageParams { get; set; }

        /// <summary>
        /// Context of the log record
        /// </summary>
        private ILogContext _context;

        /// <summary>
        /// Created lazily, so reading Context never yields null.
        /// </summary>
        public ILogContext Context
        {
            get
            {
                if (_context == null)
                {
                    _context = new LogContext();
                }
                return _context;
            }
            set
            {
                _context = value;
            }
        }

        /// <summary>
        ///		<para>Creates new instance of log entry.</para>
        /// </summary>
        public LogRecord()
        {
            // Local time with its offset; the default level of All is usually replaced by the
            // caller.
            TimeStamp = DateTimeOffset.Now;
            Level = LogLevel.All;
        }

        public override string ToString()
        {
            // Shows MessageId when Message is null or empty.
            return string.Format("{0} {1} {2} {3}", TimeStamp, Level, Category, string.IsNullOrEmpty(Message) ? MessageId : Message);
        }
    }
}
