using ALVATRO.GraphicalToolbox.EventLogGrid;
using ALVATRO.ToolPattern.Presentation.Data;
using System.Collections.Generic;
using System;
using System.Linq;
using System.ComponentModel;
using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.Logging;

namespace ALVATRO.GraphicalToolbox.LogConsole.Screens
{
    /// <summary>
    /// Model View for the LogConsole view
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Necessary to accomplish the system's requirements.")]
    public class LogConsoleModelView : ModelView, ILogConsoleModelView
    {
        /// <summary>
        /// Entity defining the EventData model view to be used along with LogConsole view.
        /// </summary>
        public IEventLogGridModelView EventLogGridModelView { get; private set; }

        /// <summary>
        /// Constructor
        /// </summary>
        public LogConsoleModelView()
        {
            this.EventLogGridModelView = new EventLogGridModelView();
            // The grid formats times in UTC to the second, and both time zones below are set to
            // UTC as well, so nothing is shifted between display and source.
            this.EventLogGridModelView.LoadTimeFormatPreferences("Utc", "seconds");
            this.EventLogGridModelView.ShiftedTimeZone = TimeZoneInfo.FindSystemTimeZoneById("Utc");
            this.EventLogGridModelView.SelectedTimeZone = TimeZoneInfo.FindSystemTimeZoneById("Utc");
        }

        #region ILogConsoleModelView Members

        /// <summary>
        /// Append a number of fields defined in a collection 
        /// </summary>
        /// <param name="fieldPreferences"></param>
        public void AppendFieldPreferences(IEnumerable<FieldPreference> fieldPreferences)
        {
                // New preferences get Order values from the current count upward, e.g. 3 existing
                // columns give new ones 3, 4, 5. If existing Order values are not 0..count-1, they
                // can collide.
                var last = this.EventLogGridModelView.FieldPreferences.Count();

                List<FieldPreference> addedPreferences = new List<FieldPreference>();

                foreach (FieldPreference fp in fieldPreferences)
                {
                    // Duplicates are detected by FieldLabel, not FieldName. Duplicates inside the
                    // incoming collection are not caught, because addedPreferences is not checked. Skipped
                    // items keep their own Order; added ones are mutated in place.
                    if (!this.EventLogGridModelView.FieldPreferences.Any(fieldPref => fieldPref.FieldLabel == fp.FieldLabel))
                    {
                        //Start the value for the Order field preference at the end of the list
                        fp.Order = last++;
                        addedPreferences.Add(fp);
                    }
                }

                // Concat is lazy; the result is assigned as-is, so it is evaluated whenever the
                // grid enumerates FieldPreferences.
                this.EventLogGridModelView.FieldPreferences = this.EventLogGridModelView.FieldPreferences.Concat(addedPreferences);

                // Every append resets sorting to TimeStamp descending, discarding any sort the
                // user chose, so the newest entries show first.
                this.EventLogGridModelView.SortingPreferences = new[] {new FieldSortingDescription()
                {
                    FieldName = "TimeStamp",
                    SortDirection = ListSortDirection.Descending
                }};
        }

        /// <summary>
        /// Append a single log.
        /// </summary>
        /// <param name="item"></param>
        public void AppendLog(EventLogDataItem item)
        {
            Requires.NotNull(item, "item");

            this.EventLogGridModelView.AppendEvent(item);
        }

        /// <summary>
        /// Append multiple logs
        /// </summary>
        /// <param name="items"></param>
        public void AppendLogs(IEnumerable<EventLogDataItem> items)
        {
            // A null element inside items is rejected by AppendLog's check partway through, after
            // earlier items were already appended.
            Requires.NotNull(items, "items");

            foreach (EventLogDataItem item in items)
            {
                this.AppendLog(item);
            }
        }

        #endregion
    }
}
