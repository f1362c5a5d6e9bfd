/*
 * Gathers the logging attributes found on one woven method and, through Refine, reduces them to
 * the settings the strategies read: priority, level, log source, category, event id and one
 * attribute per event kind. Callers fill Method, Any, Trace, Events, Activity and Protected first,
 * then call Refine. FillBase picks the base settings from Any or Trace and derives a default event
 * id from the method name. FillEvents builds default event attributes from Trace or Any, then lets
 * explicit event attributes replace them.
 */
using System;
using System.Collections.Generic;

using PostSharp.Sdk.CodeModel;
using PostSharp.Extensibility;

using ALVATRO.ToolPattern.Logging;
using ALVATRO.ToolPattern.Logging.Attributes;

namespace ALVATRO.ToolPattern.Aspects.Logging
{
    internal class AdviceInfo
    {
        #region Properties
        /// <summary>
        /// Set only by FillBase, from whichever of Any or Trace supplied the base settings; 0 when
        /// neither did.
        /// </summary>
        public int Priority
        {
            get;
            private set;
        }

        public string LogSourceName
        {
            get;
            set;
        }

        public LogLevel Level
        {
            get;
            set;
        }

        public uint Category
        {
            get;
            set;
        }

        public Int32 EventId
        {
            get;
            set;
        }

        public MethodDefDeclaration Method
        {
            get;
            set;
        }

        public LogAnyAttribute Any
        {
            get;
            set;
        }

        public LogTraceAttribute Trace
        {
            get;
            set;
        }

        public IList<LogErrorAttribute> Errors
        {
            get;
            set;
        }

        public IList<LogEventAttribute> Events
        {
            get;
            set;
        }

        /// <summary>
        /// Entry, Success, Call, New and Property are filled only by Refine and stay null when
        /// neither a base attribute nor a matching event attribute exists.
        /// </summary>
        public LogEntryAttribute Entry
        {
            get;
            private set;
        }

        public LogSuccessAttribute Success
        {
            get;
            private set;
        }

        public LogCallAttribute Call
        {
            get;
            private set;
        }

        public LogNewAttribute New
        {
            get;
            private set;
        }

        public LogPropertyAttribute Property
        {
            get;
            private set;
        }
        public LogActivityAttribute Activity
        {
            get;
            set;
        }
        public LogProtectedAttribute Protected
        {
            get;
            set;
        }
        #endregion
        #region Methods
        /// <summary>
        /// Method must be set before this runs whenever the event id is still unknown after the
        /// attributes are read, because FillBase then inspects Method.Name.
        /// </summary>
        public void Refine()
        {
            FillBase();
            FillEvents();
        }

        private void FillBase()
        {
            // Only Priority and LogSourceName are reset here. Level, Category and EventId keep any
            // earlier values when neither Any nor Trace is present.
            Priority = 0;
            LogSourceName = "Default";

            if (Any != null)
            {
                Priority = Any.AttributePriority;
                Level = Any.Level;
                LogSourceName = Any.LogSourceName;
                Category = Any.CategoryId;
                EventId = Any.EventId;
            }

            if (Trace != null)
            {
                // Trace takes over when there is no Any, or when Any's level compares below Trace.
                // For example, with no Any and a Trace whose IsDebugOnly is true, Level becomes
                // Debug and the other values come from Trace.
                if (Any == null || Any.Level < LogLevel.Trace)
                {
                    Priority = Trace.AttributePriority;
                    Level = Trace.IsDebugOnly ? LogLevel.Debug : LogLevel.Trace;
                    LogSourceName = Trace.LogSourceName;
                    Category = Trace.CategoryId;
                    EventId = Trace.EventId;
                }
            }

            // The name fallback applies only while the id is still unknown. ".ctor" maps to
            // Constructor, names starting "get_" or "set_" map to the property getter or setter
            // ids, and any other name stays unknown.
            if (EventId == LogEventMap.Unknown)
            {
                if (Method.Name == ".ctor")
                {
                    EventId = LogEventMap.Constructor;
                }
                else if (Method.Name.StartsWith("get_"))
                {
                    EventId = LogEventMap.PropertyGetter;
                }
                else if (Method.Name.StartsWith("set_"))
                {
                    EventId = LogEventMap.PropertySetter;
                }
            }
        }

        private void FillEvents()
        {
            // `as` binds tighter than `??`, so Trace wins whenever it is set. This holds even when
            // FillBase kept Any's settings.
            var basic = Trace ?? Any as LoggingBaseAttribute;
            if (basic != null)
            {
                // Every default copies Message and MessageId; Success alone also copies
                // LogSourceName. No default Property is built.
                Entry = new LogEntryAttribute()
                {
                    Message = basic.Message,
                    MessageId = basic.MessageId
                };

                Success = new LogSuccessAttribute()
                {
                    LogSourceName = basic.LogSourceName,
                    Message = basic.Message,
                    MessageId = basic.MessageId
                };

                Call = new LogCallAttribute()
                {
                    Message = basic.Message,
                    MessageId = basic.MessageId
                };

                New = new LogNewAttribute()
                {
                    Message = basic.Message,
                    MessageId = basic.MessageId
                };
            }

            if (Events != null)
            {
                // Explicit attributes replace the defaults built above. When two attributes of the
                // same kind appear, the later one in the list wins, and attributes of other kinds
                // are ignored.
                foreach (var attribute in Events)
                {
                    if (attribute is LogEntryAttribute)
                    {
                        Entry = (LogEntryAttribute)attribute;
                    }
                    else if (attribute is LogSuccessAttribute)
                    {
                        Success = (LogSuccessAttribute)attribute;
                    }
                    else if (attribute is LogCallAttribute)
                    {
                        Call = (LogCallAttribute)attribute;
                    }
                    else if (attribute is LogNewAttribute)
                    {
                        New = (LogNewAttribute)attribute;
                    }
                    else if (attribute is LogPropertyAttribute)
                    {
                        Property = (LogPropertyAttribute)attribute;
                    }
                }
            }
        }
        #endregion
    }
}
