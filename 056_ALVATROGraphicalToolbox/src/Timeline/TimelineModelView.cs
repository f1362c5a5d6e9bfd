using System.Collections.ObjectModel;
using System;
using System.Collections.Generic;
using ALVATRO.GraphicalToolbox.EventLogGrid;
using ALVATRO.GraphicalToolbox.Timestamp;
using ALVATRO.ToolPattern.Presentation.Data;
using System.ComponentModel;

namespace ALVATRO.GraphicalToolbox.Timeline
{
    /// <summary>
    /// Defines the Timeline ModelView used in the Timeline Control.
    /// </summary>
    public class TimelineModelView : ModelView, ITimelineModelView, INotifyPropertyChanged
    {
        private GmtTimestamp startDate;
        private GmtTimestamp endDate;
        private ObservableCollection<EventLogDataItem> timeLineEvents;
        private TimeZoneInfo selectedTimeZone;
        private TimestampResolution selectedTimestampResolution;

        /// <summary>
        /// Gets or sets StartDate
        /// </summary>
        public GmtTimestamp StartDate
        {
            get
            {
                return this.startDate;
            }

            set
            {
                this.startDate = value;
                this.OnPropertyChanged("StartDate");
            }
        }

        /// <summary>
        /// Gets or sets EndDate
        /// </summary>
        public GmtTimestamp EndDate
        {
            get
            {
                return this.endDate;
            }

            set
            {
                this.endDate = value;
                this.OnPropertyChanged("EndDate");
            }
        }

        /// <summary>
        /// Gets or sets TimeLineEvents
        /// </summary>
        public ObservableCollection<EventLogDataItem> TimeLineEvents
        {
            get
            {
                return this.timeLineEvents;
            }

            set
            {
                this.timeLineEvents = value;
                this.OnPropertyChanged("TimeLineEvents");
            }
        }

        /// <summary>
        /// Gets or sets the time zone selected for the Timeline.
        /// </summary>
        public TimeZoneInfo SelectedTimeZone
        {
            get
            {
                return this.selectedTimeZone;
            }

            set
            {
                this.selectedTimeZone = value;
                this.OnPropertyChanged("SelectedTimeZone");
            }
        }

        /// <summary>
        /// Gets/sets the time resolution set for the timeline control.
        /// </summary>
        public TimestampResolution SelectedTimestampResolution
        {
            get
            {
                return this.selectedTimestampResolution;
            }

            set
            {
                this.selectedTimestampResolution = value;
                this.OnPropertyChanged("SelectedTimestampResolution");
            }
        }

        #region ITimelineModelView implementation

        /// <summary>
        /// Loads a set of events to the Timeline control.
        /// </summary>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <param name="eventListItems"></param>
        public void LoadEvents(DateTime startDate, DateTime endDate, IEnumerable<EventLogDataItem> eventListItems)
        {
            // The shown range is padded by 5% of its length on each side, e.g. a 100-second span
            // gets 5 seconds before the start and 5 after the end. An end before the start gives a
            // negative delta, which narrows the range instead of widening it.
            double paddingSeconds = endDate.Subtract(startDate).TotalSeconds * 0.05;
            // ToUniversalTime treats an Unspecified kind as local time, so callers should pass Utc
            // or Local values.
            this.StartDate = new GmtTimestamp(startDate.ToUniversalTime().AddSeconds(-paddingSeconds));
            this.EndDate = new GmtTimestamp(endDate.ToUniversalTime().AddSeconds(paddingSeconds));
            // The events are copied into a new collection, so later changes to the source sequence
            // do not reach the timeline. A null sequence throws here, after both dates were
            // already replaced and announced.
            this.TimeLineEvents = new ObservableCollection<EventLogDataItem>(eventListItems);
        }

        #endregion
    }
}
