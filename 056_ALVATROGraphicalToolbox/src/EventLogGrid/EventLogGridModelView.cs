/*
 * Holds the state behind an event-log grid: the loaded rows, an optional filtered view of them,
 * the selected and active rows, the bookmark list, and the time zone and resolution used to render
 * each row's timestamp text. Loading events rebuilds the row collection, restores the previous
 * active and selected rows by ID, re-renders every timestamp and derives the choice of resolutions
 * from the data. The time zone and resolution setters re-render timestamps by first moving each
 * row's time back to UTC using the offset of the row's own zone. The bookmark navigators read the
 * filtered view when one is set, otherwise the full data, and move the active row. Appended events
 * reach the collection through the application dispatcher.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using ALVATRO.GraphicalToolbox.TimeZone;
using ALVATRO.ToolPattern.Presentation.Data;
using ALVATRO.GraphicalToolbox.Timestamp;
using System.Collections.ObjectModel;

namespace ALVATRO.GraphicalToolbox.EventLogGrid
{
    public class EventLogGridModelView : ModelView, IEventLogGridModelView
    {
        #region data members

        /// <summary>
        /// Contract object kept only so bindings can read it back; nothing in this class derives
        /// data from it.
        /// </summary>
        private EventLogGridContracts originalSource;
        private ObservableCollection<EventLogDataItem> eventLogData;
        /// <summary>
        /// Set from outside to the rows currently visible; when non-null the bookmark navigators
        /// search this sequence instead of EventLogData.
        /// </summary>
        private IEnumerable<EventLogDataItem> filteredEventLogData;

        /// <summary>
        /// Starts as an empty list from the constructor and is replaced by
        /// LoadTimestampResolutions; the property getter reloads it while it is still empty and
        /// rows exist.
        /// </summary>
        private IEnumerable<TimestampResolution> timestampResolutions;

        /// <summary>
        /// Stored without change notification, so bindings are not told when it is replaced.
        /// </summary>
        private IEnumerable<FieldPreference> previousFieldPreferences;

        /// <summary>
        /// Zone chosen for rendering rows in their own source zone; setting it re-renders through
        /// the per-item-zone path.
        /// </summary>
        private TimeZoneInfo selectedTimeZone;
        /// <summary>
        /// Target zone for the UTC-shifted rendering path; LoadEvents resets it to UTC on every
        /// load.
        /// </summary>
        private TimeZoneInfo shiftedTimeZone;

        private readonly ITimestampResolutionProvider resolutionProvider = new TimestampResolutionProvider();
        private readonly ITimeZoneInfoProvider timeZoneInfoProvider = new TimeZoneInfoProvider();
        private readonly ITimestampFormater timestampFormater = new TimestampFormater();

        private TimestampResolution selectedTimestampResolution;

        private ObservableCollection<EventLogDataItem> selectedEventLogDataItems;
        private EventLogDataItem activeEventLogDataItem;

        /// <summary>
        /// Starts as an empty array so readers never see null before preferences are loaded.
        /// </summary>
        private IEnumerable<FieldPreference> fieldPreferences = new FieldPreference[] { };
        private IEnumerable<FieldSortingDescription> sortingPreferences = new FieldSortingDescription[] { };

        /// <summary>
        /// Created lazily by the BookMarkItems getter; at most one entry per LogDataItemID is
        /// expected, since removal looks entries up with SingleOrDefault.
        /// </summary>
        private List<EventLogDataItem> bookMarkItems;

        private bool hasBookMarkItem = false;
        #endregion

        #region private properties
        /// <summary>
        /// Delegates that read and write serialized grid layout; while unset, GetGridSettings
        /// returns null and SetGridSettings does nothing.
        /// </summary>
        private Func<string> GridSettingsGetter { get; set; }
        private Action<string> GridSettingsSetter { get; set; }
        #endregion

        #region public properties

        public ObservableCollection<EventLogDataItem> EventLogData
        {
            get { return eventLogData; }
            private set
            {
                eventLogData = value;
                OnPropertyChanged("EventLogData");
            }
        }

        public IEnumerable<EventLogDataItem> FilteredEventLogData
        {
            get { return filteredEventLogData; }
            set
            {
                // Note: This is a hardcore trixecksolution to solve alot of problems with the
                // InfragisticsWidgets. Do not timeprint to edit this if you are planning to 
                // change the widget implementation to something like TreeGrid.
                if (value == null && filteredEventLogData == null)
                    return;

                // Reached for every assignment except null replacing null, so the grid is notified
                // even when the same non-null sequence is assigned again.
                filteredEventLogData = value;
                OnPropertyChanged("FilteredEventLogData");
            }
        }

        public IEnumerable<TimeZoneInfo> TimeZones { get; private set; }

        public IEnumerable<TimestampResolution> TimestampResolutions
        {
            get
            {
                // Lazy reload: the empty list set by the constructor is filled from EventLogData
                // on first read once rows exist; a null list, or one already filled, is returned
                // as is.
                if (timestampResolutions != null && timestampResolutions.Count() == 0 && EventLogData != null && EventLogData.Count > 0)
                {
                    LoadTimestampResolutions(EventLogData);
                }

                return timestampResolutions;
            }
            private set { timestampResolutions = value; }
        }

        public IEnumerable<FieldPreference> FieldPreferences
        {
            get { return fieldPreferences;}
            set
            {
                fieldPreferences = value;
                OnPropertyChanged("FieldPreferences");
            }
        }

        public IEnumerable<FieldPreference> PreviousFieldPreferences
        {
            get { return previousFieldPreferences; }
            set { previousFieldPreferences = value; }
        }

        public IEnumerable<FieldSortingDescription> SortingPreferences
        {
            get { return sortingPreferences; }
            set
            {
                sortingPreferences = value;
                OnPropertyChanged("SortingPreferences");
            }
        }

        /// <summary>
        /// Setting the zone re-renders every row before notifying, so bindings see text already
        /// converted to the new zone.
        /// </summary>
        public TimeZoneInfo ShiftedTimeZone
        {
            get { return shiftedTimeZone; }
            set
            {
                shiftedTimeZone = value;
                UpdateItemTimestampPresentation();
                OnPropertyChanged("ShiftedTimeZone");
            }
        }

        /// <summary>
        /// Unlike ShiftedTimeZone, this notifies first and then re-renders each row in its own
        /// source zone rather than in the selected one.
        /// </summary>
        public TimeZoneInfo SelectedTimeZone
        {
            get { return selectedTimeZone; }
            set
            {
                selectedTimeZone = value;
                OnPropertyChanged("SelectedTimeZone");
                UpdateItemTimestampPresentationForSource();
            }
        }

        public TimestampResolution SelectedTimestampResolution
        {
            get
            {
                // The getter never returns null: a missing or null-assigned value is replaced by a
                // seconds resolution (HH:mm:ss), so the null checks on this property in the render
                // methods never stop them.
                if (selectedTimestampResolution == null)
                {
                    selectedTimestampResolution = new TimestampResolution("seconds",
                        "HH:mm:ss", "{0} {1}");
                }

                return selectedTimestampResolution;
            }
            set
            {
                // Every row is re-rendered with the new resolution through the shifted-zone path,
                // after the change notification.
                selectedTimestampResolution = value;
                OnPropertyChanged("SelectedTimestampResolution");
                UpdateItemTimestampPresentation();
            }
        }

        public ObservableCollection<EventLogDataItem> SelectedEventLogDataItems
        {
            get { return selectedEventLogDataItems; }
            set
            {
                selectedEventLogDataItems = value;
                OnPropertyChanged("SelectedEventLogDataItems");
            }
        }

        public EventLogDataItem ActiveEventLogDataItem
        {
            get { return activeEventLogDataItem; }
            set
            {
                activeEventLogDataItem = value;
                OnPropertyChanged("ActiveEventLogDataItem");
            }
        }

        public EventLogGridContracts OriginalSource
        {
            get { return originalSource; }
            set
            {
                originalSource = value;
                OnPropertyChanged("OriginalSource");
            }
        }

        public List<EventLogDataItem> BookMarkItems
        {
            get
            {
                // Lazy creation lets callers add bookmarks without checking for null; assigning
                // null just defers creation to the next read.
                if (bookMarkItems == null)
                {
                    bookMarkItems = new List<EventLogDataItem>();
                }
                return bookMarkItems;
            }
            set
            {
                bookMarkItems = value;
                OnPropertyChanged("BookMarkItems");
            }
        }

        public bool HasBookMarkItem
        {
            get { return hasBookMarkItem; }
            set
            {
                hasBookMarkItem = value;
                OnPropertyChanged("HasBookMarkItem");
            }
        }
        #endregion

        /// <summary>
        /// Zones are loaded once here; the empty resolution list arms the lazy reload in the
        /// TimestampResolutions getter.
        /// </summary>
        public EventLogGridModelView()
        {
            TimeZones = timeZoneInfoProvider.GetTimeZoneInfos();
            TimestampResolutions = new List<TimestampResolution>();
        }

        public void LoadTimeFormatPreferences(string timeZonePreference, string timestampResolutionPreference)
        {
            // Only the zone is applied; the resolution argument is not read, and the setter
            // re-renders rows in their source zones.
            SelectedTimeZone = timeZoneInfoProvider.GetTimeZoneInfoById(timeZonePreference);
        }

        public void LoadEvents(IEnumerable<EventLogDataItem> eventListItems)
        {
            var activeLogDataItem = new EventLogDataItem();
            var selectedLogDataItems = new ObservableCollection<EventLogDataItem>();

            // Active and selected rows are matched by LogDataItemID against the new items, because
            // the incoming objects are new instances; with no prior active row nothing is carried
            // over.
            if (eventListItems != null && eventListItems.Count() > 0 && ActiveEventLogDataItem != null)
            {
                // FirstOrDefault yields null when the active row is absent from the new data,
                // which the check further down skips.
                activeLogDataItem = eventListItems.FirstOrDefault(r => r.LogDataItemID == this.ActiveEventLogDataItem.LogDataItemID);

                if (SelectedEventLogDataItems != null)
                {
                    foreach (var item in SelectedEventLogDataItems)
                    {
                        var selectedLogDataItem = eventListItems.FirstOrDefault(@record => @record.LogDataItemID == item.LogDataItemID);

                        if (selectedLogDataItem != null)
                            selectedLogDataItems.Add(selectedLogDataItem);
                    }
                }
            }

            // A null argument throws here, since the ObservableCollection constructor rejects a
            // null sequence.
            EventLogData = new ObservableCollection<EventLogDataItem>(eventListItems);
            // Rendering order matters: setting the shifted zone renders every row in UTC, then the
            // next call overwrites each row's text in its source zone (when SelectedTimeZone is
            // set), so that second rendering is what remains.
            ShiftedTimeZone = TimeZoneInfo.FindSystemTimeZoneById("Utc");
            UpdateItemTimestampPresentationForSource();

            // Resolutions are rebuilt from the new items each load, replacing the previous list.
            LoadTimestampResolutions(eventListItems);

            // The active row is restored only when a match was found with a non-empty
            // InternalEventId; otherwise the previous ActiveEventLogDataItem object stays in
            // place.
            if (activeLogDataItem != null && !string.IsNullOrEmpty(activeLogDataItem.InternalEventId))
            {
                ActiveEventLogDataItem = activeLogDataItem;
            }

            // Selection is replaced only when at least one previous selected row was found again;
            // an empty match leaves the old selection untouched.
            if (selectedLogDataItems != null && selectedLogDataItems.Count > 0)
            {
                SelectedEventLogDataItems = new ObservableCollection<EventLogDataItem>(selectedLogDataItems);
            }
        }

        /// <summary>
        /// Scans items in order and adds a resolution the first time a record has a non-zero value
        /// in that time component, so the list holds each resolution at most once, in the order
        /// each was first found.
        /// </summary>
        public void LoadTimestampResolutions(IEnumerable<EventLogDataItem> eventListItems)
        {
            var hasDays = false;
            var hasHours = false;
            var hasMinutes = false;
            var hasSeconds = false;
            var hasMilliseconds = false;
            var hasMicroseconds = false;

            var hasChecked = false;

            IList<TimestampResolution> resolutions = new List<TimestampResolution>();

            // Null records are skipped; the loop stops early once every flag is set.
            foreach (var record in eventListItems)
            {
                if (record == null) 
                    continue;

                if (hasChecked) 
                    break;

                // Example: a first record at 14:30:00.000 adds days and hours, skips seconds (0),
                // adds minutes; a later record at 09:05:12.250 then adds seconds, milliseconds and
                // microseconds.
                var timestamp = record.TimeStamp.DateTime;
                if (!hasDays)
                {
                    // DateTime.Day is between 1 and 31, so days is added for the first non-null
                    // record.
                    hasDays = (timestamp.Day > 0);
                    if (hasDays)
                        resolutions.Add(new TimestampResolution("days", string.Empty, "{0}{1}"));
                }

                if (!hasHours)
                {
                    hasHours = (timestamp.Hour > 0);
                    if (hasHours)
                        resolutions.Add(new TimestampResolution("hours", "HH", "{0} {1}"));
                }

                if (!hasSeconds)
                {
                    hasSeconds = (timestamp.Second > 0);
                    if (hasSeconds)
                        resolutions.Add(new TimestampResolution("seconds", "HH:mm:ss", "{0} {1}"));
                }

                if (!hasMinutes)
                {
                    hasMinutes = (timestamp.Minute > 0);
                    if (hasMinutes)
                        resolutions.Add(new TimestampResolution("minutes", "HH:mm", "{0} {1}"));
                }

                if (!hasMilliseconds)
                {
                    hasMilliseconds = (timestamp.Millisecond > 0);
                    if (hasMilliseconds)
                        resolutions.Add(new TimestampResolution("milliseconds", "HH:mm:ss.fff", "{0} {1}"));
                }

                if (!hasMicroseconds)
                {
                    hasMicroseconds = ((timestamp.Millisecond*1000) > 0);
                    if (hasMicroseconds)
                        resolutions.Add(new TimestampResolution("microseconds", "HH:mm:ss.ffffff", "{0} {1}"));
                }

                // When all six flags are set the next iteration breaks, so only the prefix of the
                // list needed to see every component is scanned.
                hasChecked = (hasDays && hasHours && hasMinutes && hasSeconds && hasMilliseconds && hasMicroseconds);
            }

            TimestampResolutions = resolutions;
        }

        /// <summary>
        /// Must be called with a non-null item; its timestamp text is rendered on the calling
        /// thread before the add is queued.
        /// </summary>
        public void AppendEvent(EventLogDataItem eventItem)
        {
            if (EventLogData == null)
            {
                EventLogData = new ObservableCollection<EventLogDataItem>();
            }

            // Rows without a zone are treated as UTC, the same default used when rendering the
            // source.
            if (eventItem.TimeZone == null)
            {
                eventItem.TimeZone = TimeZoneInfo.FindSystemTimeZoneById("Utc");
            }

            UpdateItemTimestampPresentation(eventItem);
            // BeginInvoke queues the add on the UI dispatcher and returns at once, so the row
            // appears in EventLogData only after the dispatcher runs the callback.
            Application.Current.Dispatcher.BeginInvoke(new AddCallback(AddFromDispatcherThread), eventItem);
        }

        private delegate void AddCallback(EventLogDataItem item);

        private void AddFromDispatcherThread(EventLogDataItem item)
        {
            // Checked again on the UI thread because the collection could have been replaced or
            // left null between queueing and running.
            if (EventLogData == null)
            {
                EventLogData = new ObservableCollection<EventLogDataItem>();
            }
            EventLogData.Add(item);
        }

        /// <summary>
        /// Re-renders every row through the shifted-zone path; does nothing until SelectedTimeZone
        /// and EventLogData are both set.
        /// </summary>
        private void UpdateItemTimestampPresentation()
        {
            if (SelectedTimestampResolution == null || SelectedTimeZone == null || EventLogData == null)
                return;

            foreach (EventLogDataItem item in EventLogData)
            {
                UpdateItemTimestampPresentation(item);
            }
        }

        /// <summary>
        /// Gives zone-less rows a UTC zone in place, then renders each row in its own zone.
        /// </summary>
        private void UpdateItemTimestampPresentationForSource()
        {
            if (SelectedTimestampResolution == null || SelectedTimeZone == null || EventLogData == null)
                return;

            foreach (EventLogDataItem item in EventLogData)
            {
                if (item == null)
                    continue;

                if (item.TimeZone == null)
                {
                    item.TimeZone = TimeZoneInfo.FindSystemTimeZoneById("Utc");
                }

                UpdateItemTimestampPresentationNew(item);
            }
        }

        /// <summary>
        /// Converts the row's time to UTC by subtracting its zone's offset, then formats it for
        /// ShiftedTimeZone; a row, resolution or either zone being null leaves the text as it was.
        /// </summary>
        private void UpdateItemTimestampPresentation(EventLogDataItem item)
        {
            if (item == null)
                return;

            if (SelectedTimestampResolution == null || ShiftedTimeZone == null || item.TimeZone == null)
                return;

            // Example: a row in a UTC+02:00 zone at 14:00 gets offset +2h, negated to -2h, giving
            // 12:00 UTC before formatting.
            TimeSpan utcOffset = item.TimeZone.GetUtcOffset(item.TimeStamp.DateTime);
            utcOffset = utcOffset.Negate();
            System.DateTime dateTime = item.TimeStamp.DateTime.Add(utcOffset);

            var timestampPresentation = TimestampConverter.ConvertToUTCString(dateTime, SelectedTimestampResolution, ShiftedTimeZone);
            item.UpdateTimestampPresentation(timestampPresentation);
        }

        /// <summary>
        /// Same UTC normalisation as the shifted path, but the text is formatted for the row's own
        /// zone, so the selected zone value itself is not passed in.
        /// </summary>
        private void UpdateItemTimestampPresentationNew(EventLogDataItem item)
        {
            if (SelectedTimestampResolution == null || item.TimeZone == null)
                return;

            TimeSpan utcOffset = item.TimeZone.GetUtcOffset(item.TimeStamp.DateTime);
            utcOffset = utcOffset.Negate();
            DateTime dateTime = item.TimeStamp.DateTime.Add(utcOffset);

            var timestampPresentation = TimestampConverter.ConvertToString(dateTime, SelectedTimestampResolution, item.TimeZone);
            item.UpdateTimestampPresentation(timestampPresentation);
        }

        public string GetGridSettings()
        {
            if (GridSettingsGetter != null)
            {
                return GridSettingsGetter();
            }
            return null;
        }

        /// <summary>
        /// FieldPreferences change is raised after applying, so bindings re-read column preferences
        /// the settings may have changed; nothing is raised when no setter delegate exists.
        /// </summary>
        public void SetGridSettings(string serializedSettings)
        {
            if (GridSettingsSetter != null)
            {
                GridSettingsSetter(serializedSettings);
                OnPropertyChanged("FieldPreferences");
            }
        }

        /// <summary>
        /// Toggles the bookmark flag on each passed row and keeps BookMarkItems in step: newly
        /// bookmarked rows are added, unbookmarked ones are removed by LogDataItemID; a null
        /// argument changes nothing, HasBookMarkItem included.
        /// </summary>
        public void EventLogGridBookMarkItems(ObservableCollection<EventLogDataItem> bookMarkItems)
        {
            if (bookMarkItems != null)
            {
                foreach (var selectRecord in bookMarkItems)
                {
                    selectRecord.IsBookMarked = !selectRecord.IsBookMarked;
                    if (selectRecord.IsBookMarked == true)
                    {
                        BookMarkItems.Add(selectRecord);
                    }
                    else
                    {
                        // SingleOrDefault throws if two bookmark entries share this ID.
                        EventLogDataItem item = BookMarkItems.SingleOrDefault(bookMarkItem => bookMarkItem.LogDataItemID == selectRecord.LogDataItemID);
                        if (item != null)
                            BookMarkItems.Remove(item);
                    }
                }
                HasBookMarkItem = BookMarkItems.Count > 0;
            }
        }

        /// <summary>
        /// Moves the active row to the next bookmark in view order, or to the first bookmark when
        /// nothing is active; when no next bookmark exists the active row is left unchanged.
        /// </summary>
        public void NextBookMarkNavigator()
        {
            List<EventLogDataItem> selectedList = new List<EventLogDataItem>();
            if (FilteredEventLogData != null)
            {
                // Bookmarked rows in view order; ToList never returns null, so the null checks
                // below always pass.
                selectedList = FilteredEventLogData.Where(dr => dr.IsBookMarked).Select(item => item).ToList();
            }
            else
            {
                selectedList = EventLogData.Where(dr => dr.IsBookMarked).Select(item => item).ToList();
            }

            if (ActiveEventLogDataItem != null)
            {
                // This branch reads the filtered view, or the full data when no filter is set. The
                // active item must not appear in it more than once, or SingleOrDefault throws. The
                // search then starts just after the active row, or at the top when it is absent.
                if (ActiveEventLogDataItem.IsBookMarked == false)
                {
                    List<EventLogDataItem> bookMarkFilteredListFirst =  (FilteredEventLogData ?? EventLogData).ToList();
                    int activeItemId = ActiveEventLogDataItem.LogDataItemID;
                    EventLogDataItem activeItem = bookMarkFilteredListFirst.SingleOrDefault(item => item.LogDataItemID == activeItemId);
                    // Example: rows with IDs 1,2,3,4, bookmarks on 2 and 4, active row 3 at index
                    // 2, so the search skips three rows and lands on 4.
                    int indexAfterActive = bookMarkFilteredListFirst.IndexOf(activeItem) + 1;
                    var rowsAfterActive = bookMarkFilteredListFirst.Skip(indexAfterActive);
                    var nextBookmark = rowsAfterActive.FirstOrDefault(bookmark => bookmark.IsBookMarked);
                    if (nextBookmark != null)
                    {
                        ActiveEventLogDataItem = nextBookmark;
                        return;
                    }
                } 
                else if (selectedList != null)
                {
                    if (selectedList.Count > 0)
                    {
                        int totalSelectedList = selectedList.Count;
                        // IndexOf finds the active row by equality within the bookmark list; a
                        // miss gives -1, which becomes 0 and moves to the first bookmark.
                        int index = selectedList.IndexOf(ActiveEventLogDataItem);
                        index++;
                        // Example: bookmarks at list positions 0 and 1 with the active row at 1
                        // give index 2, which equals the count, so the active row stays on the
                        // last bookmark.
                        if (index < totalSelectedList)
                        {
                            EventLogDataItem next = selectedList.ElementAt(index);
                            if (next != null)
                            {
                                ActiveEventLogDataItem = next;
                                return;
                            }
                        }
                    }
                }
            }
            else if (selectedList != null)
            {
                if (selectedList.Count > 0)
                {
                    ActiveEventLogDataItem = selectedList.First();
                }
            }
        }

        /// <summary>
        /// Mirrors the next-bookmark navigation, but moves backwards. When the active item is not
        /// bookmarked and is absent from the viewed data, the active item is left unchanged.
        /// </summary>
        public void PreviousBookMarkNavigator()
        {
            List<EventLogDataItem> selectedList = new List<EventLogDataItem>();
            if (FilteredEventLogData != null)
            {
                selectedList = FilteredEventLogData.Where(dr => dr.IsBookMarked).Select(item => item).ToList();
            }
            else
            {
                selectedList = EventLogData.Where(dr => dr.IsBookMarked).Select(item => item).ToList();
            }

            if (ActiveEventLogDataItem != null)
            {
                if (ActiveEventLogDataItem.IsBookMarked == false)
                {
                    List<EventLogDataItem> bookMarkFilteredList = (FilteredEventLogData ?? EventLogData).ToList();
                    int activeItemId = ActiveEventLogDataItem.LogDataItemID;
                    // SingleOrDefault throws if the viewed rows contain the active ID more than
                    // once.
                    EventLogDataItem activeItem = bookMarkFilteredList.SingleOrDefault(item => item.LogDataItemID == activeItemId);
                    int activeIndex = bookMarkFilteredList.IndexOf(activeItem);
                    // Take with a count of -1 from a missed lookup yields no rows; example: rows
                    // 1,2,3,4 with bookmark 2 and active row 3 at index 2 take rows 1 and 2, and
                    // the last bookmarked one, 2, becomes active.
                    var rowsAboveActive = bookMarkFilteredList.Take(activeIndex);
                    var unBookmarkPrevious = rowsAboveActive.LastOrDefault(bookmark => bookmark.IsBookMarked);
                    if (unBookmarkPrevious != null)
                    {
                        ActiveEventLogDataItem = unBookmarkPrevious;
                        return;
                    }
                }
                else if (selectedList != null)
                {
                    if (selectedList.Count > 0)
                    {
                        // Example: bookmarks 2,4,6 with active 6 give index 1 and move to 4;
                        // active 4 gives 0 and active 2 gives -1, and both go to the else branch
                        // and select 2.
                        int index = selectedList.IndexOf(ActiveEventLogDataItem);
                        index--;
                        if (index > 0)
                        {
                            EventLogDataItem next = selectedList.ElementAt(index);
                            if (next != null)
                            {
                                ActiveEventLogDataItem = next;
                                return;
                            }
                        }
                        else
                        {
                            EventLogDataItem first = selectedList.FirstOrDefault();
                            if (first != null)
                            {
                                ActiveEventLogDataItem = first;
                                return;
                            }
                        }
                    }
                }
            }
            else if (selectedList != null)
            {
                if (selectedList.Count > 0)
                {
                    ActiveEventLogDataItem = selectedList.First();
                }
            }
        }

        /// <summary>
        /// Selects the first bookmarked row in view order; with no bookmarks the active row is left
        /// as it was.
        /// </summary>
        public void FirstBookMarkNavigator()
        {
            List<EventLogDataItem> selectedList = new List<EventLogDataItem>();
            if (FilteredEventLogData != null)
            {
                selectedList = FilteredEventLogData.Where(dr => dr.IsBookMarked).Select(item => item).ToList();
            }
            else
            {
                selectedList = EventLogData.Where(dr => dr.IsBookMarked).Select(item => item).ToList();
            }

            if (selectedList != null)
            {
                if (selectedList.Count > 0)
                {
                    ActiveEventLogDataItem = selectedList.First();
                }
            }
        }

        /// <summary>
        /// Selects the last bookmarked row in view order; with no bookmarks the active row is left
        /// as it was.
        /// </summary>
        public void LastBookMarkNavigator()
        {
            List<EventLogDataItem> selectedList = new List<EventLogDataItem>();
            if (FilteredEventLogData != null)
            {
                selectedList = FilteredEventLogData.Where(dr => dr.IsBookMarked).Select(item => item).ToList();
            }
            else
            {
                selectedList = EventLogData.Where(dr => dr.IsBookMarked).Select(item => item).ToList();
            }

            if (selectedList != null)
            {
                if (selectedList.Count > 0)
                {
                    ActiveEventLogDataItem = selectedList.Last();
                }
            }
        }

        /// <summary>
        /// Restores bookmarks by key against the already loaded EventLogData, so rows must be
        /// loaded first; the second argument is not read.
        /// </summary>
        public void BookMarkLoad(List<int> bookMarkKeys, IEnumerable<EventLogDataItem> eventListItems)
        {
            var selectItem = new List<EventLogDataItem>();

            foreach (int bookMark in bookMarkKeys)
            {
                // Keys with no matching row are skipped silently.
                EventLogDataItem item = EventLogData.FirstOrDefault(bookitem => bookitem.LogDataItemID == bookMark);

                if (item != null)
                {
                    item.IsBookMarked = true;
                    selectItem.Add(item);
                }
            }

            // BookMarkItems is replaced only when at least one key matched; example: keys 5 and 9
            // with only row 5 loaded leave BookMarkItems holding row 5 alone, while no matches at
            // all keep the previous list.
            if (selectItem.Count > 0)
            {
                BookMarkItems.Clear();
                BookMarkItems.AddRange(selectItem);
            }

            HasBookMarkItem = BookMarkItems.Count > 0;
        }
    }
}
