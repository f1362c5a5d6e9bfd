namespace ALVATRO.GraphicalToolbox.Timeline
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using ALVATRO.GraphicalToolbox.EventLogGrid;
    using ALVATRO.GraphicalToolbox.Timestamp;

    /// <summary>
    /// Represents model view for time line view componenet.
    /// </summary>
    public interface ITimelineModelView : INotifyPropertyChanged
    {
        /// <summary>
        /// Gets the time line events.
        /// </summary>
        ObservableCollection<EventLogDataItem> TimeLineEvents { get; }

        /// <summary>
        /// Gets the start date.
        /// </summary>
        GmtTimestamp StartDate { get; }

        /// <summary>
        /// Gets the end date.
        /// </summary>
        GmtTimestamp EndDate { get; }

        /// <summary>
        /// Gets or sets the selected time zone.
        /// </summary>
        TimeZoneInfo SelectedTimeZone { get; set; }

        /// <summary>
        /// Gets or sets the selected timestamp resolution.
        /// </summary>
        TimestampResolution SelectedTimestampResolution { get; set; }

        /// <summary>
        /// Load log events.
        /// </summary>
        /// <param name="startDate">The minimal timestamp value.</param>
        /// <param name="endDate">The maximal timestamp value.</param>
        /// <param name="eventListItems">The events.</param>
        void LoadEvents(DateTime startDate, DateTime endDate, IEnumerable<EventLogDataItem> eventListItems);
    }
}
