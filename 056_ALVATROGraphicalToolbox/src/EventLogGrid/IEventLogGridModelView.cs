namespace ALVATRO.GraphicalToolbox.EventLogGrid
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;

    using ALVATRO.GraphicalToolbox.Timestamp;

    /// <summary>
    /// Represents model view for <see cref="IEventLogGrid"/> view component.
    /// </summary>
    public interface IEventLogGridModelView : INotifyPropertyChanged
    {
        /// <summary>
        /// Gets collections of event log data items.
        /// </summary>
        ObservableCollection<EventLogDataItem> EventLogData { get; }

        /// <summary>
        /// Gets or sets collections of filtered event log data items.
        /// </summary>
        IEnumerable<EventLogDataItem> FilteredEventLogData { get; set; }

        /// <summary>
        /// Gets avaiable time zones.
        /// </summary>
        IEnumerable<TimeZoneInfo> TimeZones { get; }

        /// <summary>
        /// Gets avaiable timestamp resolutions.
        /// </summary>
        IEnumerable<TimestampResolution> TimestampResolutions { get; }

        /// <summary>
        /// Gets or sets field preferences.
        /// </summary>
        IEnumerable<FieldPreference> FieldPreferences { get; set; }

        /// <summary>
        /// Gets or sets sorting preferences.
        /// </summary>
        IEnumerable<FieldSortingDescription> SortingPreferences { get; set; }

        /// <summary>
        /// Gets or sets the selected time zone.
        /// </summary>
        TimeZoneInfo SelectedTimeZone { get; set; }

        /// <summary>
        /// Gets or sets the shifted time zone.
        /// </summary>
        TimeZoneInfo ShiftedTimeZone { get; set; }

        /// <summary>
        /// Gets or sets the selected timestamp resolution.
        /// </summary>
        TimestampResolution SelectedTimestampResolution { get; set; }

        /// <summary>
        /// Gets or sets the selected event log data items.
        /// </summary>
        ObservableCollection<EventLogDataItem> SelectedEventLogDataItems { get; set; }

        /// <summary>
        /// Gets or sets the active event log data item.
        /// </summary>
        EventLogDataItem ActiveEventLogDataItem { get; set; }

        /// <summary>
        /// Gets or sets event log grid orignal source.
        /// </summary>
        EventLogGridContracts OriginalSource { get; set; }

        /// <summary>
        /// Gets or sets the coolection of bookmark items.
        /// </summary>
        List<EventLogDataItem> BookMarkItems { get; set; }

        /// <summary>
        /// Gets or sets the boolean value identifying if the log event has been marked by bookmark attribute.
        /// </summary>
        bool HasBookMarkItem { get; set; }

        /// <summary>
        /// Gets serialized settings.
        /// </summary>
        /// <returns>Serialized settings.</returns>
        string GetGridSettings();

        /// <summary>
        /// Sets grid settings.
        /// </summary>
        /// <param name="serializedSettings">Serialized grid settings.</param>
        void SetGridSettings(string serializedSettings);

        /// <summary>
        /// Loads serialized time format preferences.
        /// </summary>
        /// <param name="timeZonePreference">Serialized time zone preference.</param>
        /// <param name="timestampResolutionPreference">Serialized timestamp resolution preference.</param>
        void LoadTimeFormatPreferences(string timeZonePreference, string timestampResolutionPreference);

        /// <summary>
        /// Loads event log items.
        /// </summary>
        /// <param name="eventListItems">Event log items.</param>
        void LoadEvents(IEnumerable<EventLogDataItem> eventListItems);

        /// <summary>
        /// Append event log item to collection.
        /// </summary>
        /// <param name="eventItem">Event log item.</param>
        void AppendEvent(EventLogDataItem eventItem);

        /// <summary>
        /// Loads the bookmark event log items.
        /// </summary>
        /// <param name="bookMarkItems">Bookmark event log data items.</param>
        void EventLogGridBookMarkItems(ObservableCollection<EventLogDataItem> bookMarkItems);

        /// <summary>
        /// Loads the next bookmark event log items.
        /// </summary>
        void NextBookMarkNavigator();

        /// <summary>
        /// Loads the previous bookmark event log items.
        /// </summary>
        void PreviousBookMarkNavigator();

        /// <summary>
        /// Loads the first bookmark event log items.
        /// </summary>
        void FirstBookMarkNavigator();

        /// <summary>
        /// Loads the last bookmark event log items.
        /// </summary>
        void LastBookMarkNavigator();

        /// <summary>
        /// Loads the bookmark event log items.
        /// </summary>
        /// <param name="bookMarkKeys">The bookmark keys.</param>
        /// <param name="eventListItems">The event log items.</param>
        void BookMarkLoad(List<int> bookMarkKeys, IEnumerable<EventLogDataItem> eventListItems);
    }
}
