/*
 * Backs an event log grid view: it exposes bindable state from an IEventLogGridModelView, turns
 * user commands into changes on that model, and republishes some of those changes as events
 * through an event broker. The constructor subscribes to the model's PropertyChanged, registers
 * three events with the broker, then runs one-time initialization. Model_PropertyChanged is the
 * hub that keeps derived state in step with the model: selection tracking, checked
 * timestamp-resolution and time-zone menu items, the timestamp column label, and bookmark
 * navigation. Bookmark, time-zone and field-order commands change the model and raise the matching
 * events. Printing is signalled to the view by flipping a boolean property.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Collections.Specialized;
using System.Windows;
using ALVATRO.GraphicalToolbox.Timestamp;
using ALVATRO.ToolPattern.Controllers;
using ALVATRO.ToolPattern.Events;
using ALVATRO.ToolPattern.Presentation.Commands;
using ALVATRO.ToolPattern.Presentation.ViewModels;

namespace ALVATRO.GraphicalToolbox.EventLogGrid
{
    // This class is responsible for implementing all the display and 
    // user interface related logic for the front panel module.
    // It recieves all its dependencies in its constructor. 
    public class EventLogGridViewModel : ViewModel<IController, EventLogGridModelView>
    {

        #region command const field for key

        /// <summary>
        /// Keys under which each command is stored in Commands; InitializeComponent and
        /// UnRegisterCommands must use the same eleven keys.
        /// </summary>
        private const string FieldDragOut = "FieldDragOut";
        private const string FieldPostionChanged = "FieldPostionChanged";
        private const string TimeZoneContextMenuItemClickCommand = "TimeZoneContextMenuItemClick";
        private const string TimeResolutionContextMenuItemClickCommand = "TimeResolutionContextMenuItemClick";
        private const string UnSelectAllCommand = "UnSelectAll";
        private const string ToggleBookMark = "ToggleBookMark";
        private const string ClearAllBookMark = "ClearAllBookMark";
        private const string MoveBookMarkNextItem = "MoveBookMarkNextItem";
        private const string MoveBookMarkFirstItem = "MoveBookMarkFirstItem";
        private const string MoveBookMarkLastItem = "MoveBookMarkLastItem";
        private const string MoveBookMarkPrevItem = "MoveBookMarkPrevItem";
        #endregion

        #region Public Events

        /// <summary>
        /// The three events below are registered with the broker by their names, so renaming one
        /// means changing the matching string in both RegisterEventPublications and
        /// UnregisterEventPublications.
        /// </summary>
        public event EventHandler<ToolPattern.ComponentModel.EventArgs<FieldPreference>> GridFieldDragedOut;

        public event EventHandler<ToolPattern.ComponentModel.EventArgs<EventLogDataItem>> BookMarkCollectionChanged;

        public event EventHandler<ToolPattern.ComponentModel.EventArgs<TimeZoneInfo>> ShiftedTimeZoneChanged;

        #endregion
        #region Private Fields

        private ALVATRO.ToolPattern.Events.IEventBroker EventBroker;
        /// <summary>
        /// Starts as an empty list rather than null so that the Count() check in
        /// TimestampResolutionItems can trigger the first build.
        /// </summary>
        private IEnumerable<Timestamp.TimestampResolutionViewModel> timestampResolutionItems = new List<Timestamp.TimestampResolutionViewModel>();
        private IEnumerable<TimeZone.TimeZoneViewModel> timeZoneItems;
        private bool _isFilteringOn;
        /// <summary>
        /// Not read on its own; ShowBookMarkVisible recomputes it on every get.
        /// </summary>
        private Visibility showBookMarkVisible;
        private EventLogDataItem currentBookMarkItem;
        private bool printTrigger;
        private string dataSourceName;
        /// <summary>
        /// The selection collection whose CollectionChanged is currently hooked, kept so the
        /// handler can be detached when the model replaces the collection.
        /// </summary>
        private INotifyCollectionChanged observedSelectedItems;

        #endregion

        #region Constructor

        public EventLogGridViewModel(IController controller, ALVATRO.ToolPattern.Presentation.ICommandRepository commands, EventLogGridModelView modelView, IEventBroker eventBroker)
            : base(controller, modelView)
        {
            // Set properties
            Model = modelView;
            // Subscribing before anything else lets Model_PropertyChanged see model changes that
            // happen during the rest of setup.
            Model.PropertyChanged += Model_PropertyChanged;
            EventBroker = eventBroker;
            RegisterEventPublications(EventBroker);
            // One time initialization
            Initialize();
        }

        private void RegisterEventPublications(IEventBroker eventBroker)
        {
            // Each registration ties a broker topic to one event of this instance; the last
            // argument names the event and must match its declaration exactly.
            eventBroker.RegisterPublisher("http://vendor.example/modules/loganalyzer/events/GridFieldDragedOut", this, "GridFieldDragedOut");
            eventBroker.RegisterPublisher("http://vendor.example/modules/loganalyzer/events/bookmarkcollectionchanged", this, "BookMarkCollectionChanged");
            eventBroker.RegisterPublisher("http://vendor.example/modules/loganalyzer/events/shiftedtimezonechanged", this, "ShiftedTimeZoneChanged");
        }

        private void UnregisterEventPublications(IEventBroker eventBroker)
        {
            // Mirrors RegisterEventPublications topic for topic, so the broker drops all three
            // publications of this instance.
            eventBroker.UnregisterPublisher("http://vendor.example/modules/loganalyzer/events/GridFieldDragedOut", this, "GridFieldDragedOut");
            eventBroker.UnregisterPublisher("http://vendor.example/modules/loganalyzer/events/bookmarkcollectionchanged", this, "BookMarkCollectionChanged");
            eventBroker.UnregisterPublisher("http://vendor.example/modules/loganalyzer/events/shiftedtimezonechanged", this, "ShiftedTimeZoneChanged");
        }
        #endregion

        #region Public Properties
        public IEventLogGridModelView Model
        {
            get;
            private set;
        }

        public bool HasSelectedItems
        {
            get
            {
                // True only when a selection collection exists and holds at least one item. The
                // view is told to re-read it when the collection is replaced or its contents
                // change.
                if (Model.SelectedEventLogDataItems != null && Model.SelectedEventLogDataItems.Count > 0)
                { return true; }
                else
                { return false; }
            }
        }

        public IEnumerable<Timestamp.TimestampResolutionViewModel> TimestampResolutionItems
        {
            get
            {
                // The list is built only while it is empty; once filled, later reads return the
                // same view models until UpdateTimestampResolutions re-sorts them.
                if (timestampResolutionItems.Count() == 0)
                {
                    timestampResolutionItems = Model.TimestampResolutions.Select(tr => new Timestamp.TimestampResolutionViewModel(Controller, tr, tr == Model.SelectedTimestampResolution, Commands)).ToList();
                    foreach (Timestamp.TimestampResolutionViewModel tsrVM in timestampResolutionItems)
                    {
                        // Checked state is set by comparing names, so a resolution counts as
                        // selected if its Name matches even when it is a different instance.
                        tsrVM.SetChecked(tsrVM.Data.Name == Model.SelectedTimestampResolution.Name);
                    }
                }
                return timestampResolutionItems;
            }
        }

        private void UpdateTimestampResolutions()
        {
            // OrderBy is deferred, so each enumeration re-sorts by the current Order values, and
            // changes to Order made later still show in the next read.
            timestampResolutionItems = timestampResolutionItems.OrderBy(d => d.Order);
            OnPropertyChanged("TimestampResolutionItems");
        }

        private void UpdateOrderofTimestampResolutionItems()
        {
            foreach (Timestamp.TimestampResolutionViewModel resolution in this.TimestampResolutionItems)
            {
                // Names are matched after trimming and are case sensitive. Unknown names keep
                // their previous Order. For example, items named "seconds" and "microseconds" get
                // 2 and 0, so after sorting microseconds comes first.
                switch (resolution.Name.Trim())
                {
                    case "microseconds":
                        resolution.Order = 0;
                        break;
                    case "milliseconds":
                        resolution.Order = 1;
                        break;
                    case "seconds":
                        resolution.Order = 2;
                        break;
                    case "minutes":
                        resolution.Order = 3;
                        break;
                    case "hours":
                        resolution.Order = 4;
                        break;
                    case "days":
                        resolution.Order = 5;
                        break;
                    default:
                        break;
                }
            }
        }

        private int GetTimestampResolutionItemsOrder(string name)
        {
            // Same name-to-rank mapping as UpdateOrderofTimestampResolutionItems, returning -1 for
            // a name it does not know; for example, " hours " trims to "hours" and gives 4.
            switch (name.Trim())
            {
                case "microseconds":
                    return 0;
                case "milliseconds":
                    return 1;
                case "seconds":
                    return 2;
                case "minutes":
                    return 3;
                case "hours":
                    return 4;
                case "days":
                    return 5;
                default:
                    return -1;
            }
        }

        public IEnumerable<TimeZone.TimeZoneViewModel> TimeZoneItems
        {
            get
            {
                // Built only once. Zones are sorted by UTC offset and then by display name, and
                // only the zone whose Id equals the model's selected zone Id starts checked. If no
                // zone is selected, none is checked.
                if (timeZoneItems == null)
                {
                    string selectedZoneId = null;

                    if (Model.SelectedTimeZone != null)
                    { selectedZoneId = Model.SelectedTimeZone.Id; }

                    timeZoneItems = (from tzi in Model.TimeZones.OrderBy(tzi => tzi.BaseUtcOffset).ThenBy(tzi => tzi.DisplayName)
                                    select new TimeZone.TimeZoneViewModel(this.Controller, tzi, tzi.Id == selectedZoneId, Commands)).ToList();
                }
                return timeZoneItems;
            }
        }
        #endregion

        public string TimestampFieldLabel
        {
            get
            {
                // Combines the fixed base text with the selected resolution's name; with a
                // resolution named "milliseconds" this gives "TimeStamp (milliseconds)".
                return String.Format("{0} ({1})", GetTimestampFieldLabelBase(), Model.SelectedTimestampResolution.Name);
            }
        }

        public bool IsFilteringOn
        {
            get { return _isFilteringOn; }
            set
            {
                // Notifies only on an actual change, so setting the same value again raises
                // nothing.
                if (_isFilteringOn != value)
                {
                    _isFilteringOn = value;
                    OnPropertyChanged(() => IsFilteringOn);
                }
            }
        }
        public Visibility ShowBookMarkVisible
        {
            get
            {
                // The bookmark column is shown only when the grid's source is the front panel;
                // every other source collapses it.
                if (OriginalSource == EventLogGridContracts.EventLogFrontPanel)
                {
                    showBookMarkVisible = Visibility.Visible;
                }
                else
                {
                    showBookMarkVisible = Visibility.Collapsed;
                }
                return showBookMarkVisible;
            }
        }
        public EventLogGridContracts OriginalSource
        {
            get
            {
                return Model.OriginalSource;
            }
            set
            {
                Model.OriginalSource = value;
                // ShowBookMarkVisible depends on OriginalSource, so both change notifications are
                // raised together.
                OnPropertyChanged(()=>OriginalSource);
                OnPropertyChanged(() => ShowBookMarkVisible);
            }
        }
        #region Protected Methods

        /// <summary>
        /// Each command pairs a parameter type with its handlers; commands created with one
        /// delegate get only an execute handler, and the others also get a can-execute handler.
        /// </summary>
        protected override void InitializeComponent()
        {
            base.InitializeComponent();
            // Create command objects
            Commands.Add(TimeZoneContextMenuItemClickCommand, ToolPattern.Presentation.Commands.CommandModelFactory.Create<TimeZoneInfo>(OnTimeZoneContextMenuItemClick));
            Commands.Add(TimeResolutionContextMenuItemClickCommand, ToolPattern.Presentation.Commands.CommandModelFactory.Create<TimestampResolution>(OnTimeResolutionContextMenuItemClick));
            Commands.Add(UnSelectAllCommand, ToolPattern.Presentation.Commands.CommandModelFactory.Create<object>(OnUnselectAllClick));

            Commands.Add(FieldPostionChanged, ToolPattern.Presentation.Commands.CommandModelFactory.Create<FieldPreference>(OnFieldPostionChanged));

            Commands.Add(ToggleBookMark, ToolPattern.Presentation.Commands.CommandModelFactory.Create<EventLogDataItem>(OnToggleBookMarkCanExecute, OnToggleBookMarkExecuted));
            Commands.Add(ClearAllBookMark, ToolPattern.Presentation.Commands.CommandModelFactory.Create<EventLogDataItem>(OnClearAllBooksCanExecute, OnClearAllBooksExecuted));

            Commands.Add(FieldDragOut, ToolPattern.Presentation.Commands.CommandModelFactory.Create<EventLogDataItem>(OnFieldDragOutCanExecute, OnFieldDragOutExecuted));

            Commands.Add(MoveBookMarkNextItem, ToolPattern.Presentation.Commands.CommandModelFactory.Create<EventLogDataItem>(OnBookMarkNextCanExecute, OnBookMarkNextExecuted));
            Commands.Add(MoveBookMarkFirstItem, ToolPattern.Presentation.Commands.CommandModelFactory.Create<EventLogDataItem>(OnBookMarkFirstCanExecute, OnBookMarkFirstExecuted));
            Commands.Add(MoveBookMarkLastItem, ToolPattern.Presentation.Commands.CommandModelFactory.Create<EventLogDataItem>(OnBookMarkLastCanExecute, OnBookMarkLastExecuted));
            Commands.Add(MoveBookMarkPrevItem, ToolPattern.Presentation.Commands.CommandModelFactory.Create<EventLogDataItem>(OnBookMarkPrevCanExecute, OnBookMarkPrevExecuted));
        }

        /// <summary>
        /// Removes every command that InitializeComponent added, by the same keys.
        /// </summary>
        public void UnRegisterCommands()
        {
            Commands.Remove(TimeZoneContextMenuItemClickCommand);
            Commands.Remove(TimeResolutionContextMenuItemClickCommand);
            Commands.Remove(UnSelectAllCommand);
            Commands.Remove(FieldPostionChanged);

            Commands.Remove(ToggleBookMark);
            Commands.Remove(ClearAllBookMark);

            Commands.Remove(FieldDragOut);

            Commands.Remove(MoveBookMarkNextItem);
            Commands.Remove(MoveBookMarkFirstItem);
            Commands.Remove(MoveBookMarkLastItem);
            Commands.Remove(MoveBookMarkPrevItem);
        }

        private void OnFieldPostionChanged(object sender, ExecutedEventArgs<FieldPreference> e)
        {
            // Re-sorts the field preferences by their Order values after a column move. The event
            // then carries null, so subscribers get a signal to refresh rather than the field that
            // moved.
            this.Model.FieldPreferences = Model.FieldPreferences.OrderBy(fieldpref => fieldpref.Order);
            if (GridFieldDragedOut != null)
            {
                GridFieldDragedOut(this, new ToolPattern.ComponentModel.EventArgs<FieldPreference>(null));
            }
        }

        private void OnTimeZoneContextMenuItemClick(object sender, ExecutedEventArgs<TimeZoneInfo> e)
        {
            // The chosen zone is stored on the model and also published through
            // ShiftedTimeZoneChanged, so the broker's listeners receive the zone itself.
            Model.ShiftedTimeZone = e.Parameter;

            if (ShiftedTimeZoneChanged != null)
            {
                ShiftedTimeZoneChanged(this, new ToolPattern.ComponentModel.EventArgs<TimeZoneInfo>(e.Parameter));
            }
        }

        private void OnTimeResolutionContextMenuItemClick(object sender, ExecutedEventArgs<TimestampResolution> e)
        {
            // Storing the new resolution raises the model's SelectedTimestampResolution change,
            // which Model_PropertyChanged handles. The time-zone event that follows carries the
            // system zone looked up by the id "Utc", not the current shifted zone.
            this.Model.SelectedTimestampResolution = e.Parameter;
            if (ShiftedTimeZoneChanged != null)
            {
                ShiftedTimeZoneChanged(this, new ToolPattern.ComponentModel.EventArgs<TimeZoneInfo>(TimeZoneInfo.FindSystemTimeZoneById("Utc")));
            }
        }

        private void OnUnselectAllClick(object sender, ExecutedEventArgs<object> e)
        {
            // Clearing the existing collection raises its CollectionChanged, which refreshes
            // HasSelectedItems through the handler below.
            if (Model.SelectedEventLogDataItems != null)
            { Model.SelectedEventLogDataItems.Clear(); }
            Model.ActiveEventLogDataItem = null;
        }

        void Model_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SelectedEventLogDataItems")
            {
                // The handler moves from the old selection collection to the new one. Without the
                // detach, the replaced collection would keep raising HasSelectedItems
                // notifications.
                if (observedSelectedItems != null)
                { observedSelectedItems.CollectionChanged -= SelectedEventLogDataItems_CollectionChanged; }
                observedSelectedItems = Model.SelectedEventLogDataItems;
                if (observedSelectedItems != null)
                { observedSelectedItems.CollectionChanged += new NotifyCollectionChangedEventHandler(SelectedEventLogDataItems_CollectionChanged); }
                OnPropertyChanged("HasSelectedItems");
            }
            else if (e.PropertyName == "SelectedTimestampResolution")
            {
                // Ranks are assigned before the re-sort so that UpdateTimestampResolutions sorts
                // by fresh Order values; the check marks and the column label are then updated to
                // the new selection.
                this.UpdateOrderofTimestampResolutionItems();
                UpdateTimestampResolutions();
                foreach (Timestamp.TimestampResolutionViewModel tsrVM in this.TimestampResolutionItems)
                {
                    tsrVM.SetChecked(tsrVM.Data.Name == Model.SelectedTimestampResolution.Name);
                }
                OnPropertyChanged(() => TimestampFieldLabel);
            }
            else if (e.PropertyName == "SelectedTimeZone")
            {
                String selectedZoneId = null;

                // When a shifted zone is set, the item whose Id matches the zone found by "Utc" is
                // checked; otherwise every item is unchecked.
                if (Model.ShiftedTimeZone != null)
                { selectedZoneId = TimeZoneInfo.FindSystemTimeZoneById("Utc").Id; }

                foreach (TimeZone.TimeZoneViewModel tzVM in this.TimeZoneItems)
                {
                    tzVM.SetChecked(tzVM.Data.Id == selectedZoneId);
                }
            }
            else if (e.PropertyName == "ShiftedTimeZone")
            {
                String selectedZoneId = null;

                // Checks only the menu item whose Id equals the shifted zone's Id; a null shifted
                // zone unchecks all of them.
                if (Model.ShiftedTimeZone != null)
                { selectedZoneId = Model.ShiftedTimeZone.Id; }

                foreach (TimeZone.TimeZoneViewModel tzVM in this.TimeZoneItems)
                {
                    tzVM.SetChecked(tzVM.Data.Id == selectedZoneId);
                }
            }
            else if (e.PropertyName == "TimestampResolutions")
            {
                // Notifies first, then assigns ranks and re-sorts, which raises a second
                // notification for the same property.
                OnPropertyChanged(() => TimestampResolutionItems);
                UpdateOrderofTimestampResolutionItems();
                UpdateTimestampResolutions();
            }

            else if (e.PropertyName == "HasBookMarkItem")
            {
                (Commands[MoveBookMarkFirstItem]).RaiseCanExecuteChanged();
                (Commands[MoveBookMarkLastItem]).RaiseCanExecuteChanged();
                (Commands[MoveBookMarkNextItem]).RaiseCanExecuteChanged();
                (Commands[MoveBookMarkPrevItem]).RaiseCanExecuteChanged();
                // The navigation buttons' enabled state and the navigator's visibility both depend
                // on whether bookmarks exist, so all are refreshed together.
                OnPropertyChanged(() => BookMarkNavigatorVisible);
            }
        }

        /// <summary>
        /// Raised for any add, remove or clear on the observed selection, so HasSelectedItems
        /// bindings stay current.
        /// </summary>
        void SelectedEventLogDataItems_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            OnPropertyChanged("HasSelectedItems");
        }

        private string GetTimestampFieldLabelBase()
        {
            return "TimeStamp";
        }

        #endregion

        #region BookMark

        public Visibility BookMarkNavigatorVisible
        {
            get
            {
                // The navigator is shown only while the model reports at least one bookmark.
                if (!Model.HasBookMarkItem)
                {
                    return Visibility.Collapsed;
                }
                else
                {
                    return Visibility.Visible;
                }
            }
        }

        /// <summary>
        /// Passes straight through to the model's list, so this property and Model.BookMarkItems
        /// refer to the same list.
        /// </summary>
        public List<EventLogDataItem> BookMarkItems
        {
            get
            {
                return Model.BookMarkItems;
            }
            set
            {
                Model.BookMarkItems = value;
            }
        }

        public EventLogDataItem CurrentBookMarkItem
        {
            get
            {
                return currentBookMarkItem;
            }
            set
            {
                currentBookMarkItem = value;
                OnPropertyChanged(() => CurrentBookMarkItem);
            }
        }

        private void OnToggleBookMarkCanExecute(object sender, CanExecuteEventArgs<EventLogDataItem> e)
        {
        }

        private void OnToggleBookMarkExecuted(object sender, ExecutedEventArgs<EventLogDataItem> e)
        {
            // With a non-empty selection, ProcessBookMarkItems already raises
            // BookMarkCollectionChanged once, so subscribers receive it twice for such a toggle.
            ProcessBookMarkItems();
            // Navigation commands enable themselves only when bookmarks exist, so they must
            // re-query after the bookmark list may have changed.
            Commands[MoveBookMarkFirstItem].RaiseCanExecuteChanged();
            Commands[MoveBookMarkLastItem].RaiseCanExecuteChanged();
            Commands[MoveBookMarkNextItem].RaiseCanExecuteChanged();
            Commands[MoveBookMarkPrevItem].RaiseCanExecuteChanged();
            if (BookMarkCollectionChanged != null)
            {
                BookMarkCollectionChanged(this, new ToolPattern.ComponentModel.EventArgs<EventLogDataItem>(null));
            }
        }

        public void ProcessBookMarkItems()
        {
            // Does nothing when there is no selection or it is empty. Otherwise the model
            // bookmarks the selected items and the change is published.
            if (Model.SelectedEventLogDataItems != null && Model.SelectedEventLogDataItems.Count > 0)
            {
                Model.EventLogGridBookMarkItems(Model.SelectedEventLogDataItems);

                if (BookMarkCollectionChanged != null)
                {
                    BookMarkCollectionChanged(this, new ToolPattern.ComponentModel.EventArgs<EventLogDataItem>(null));
                }
            }
        }

        private void OnClearAllBooksCanExecute(object sender, CanExecuteEventArgs<EventLogDataItem> e)
        {
            e.CanExecute = true;
        }

        private void OnClearAllBooksExecuted(object sender, ExecutedEventArgs<EventLogDataItem> e)
        {
            // Each item's flag is reset before the list is emptied; clearing first would leave no
            // list to reach those items through, and they would stay marked.
            BookMarkItems.ForEach(item => item.IsBookMarked = false);
            Model.BookMarkItems.Clear();
            Commands[MoveBookMarkFirstItem].RaiseCanExecuteChanged();
            Commands[MoveBookMarkLastItem].RaiseCanExecuteChanged();
            Commands[MoveBookMarkNextItem].RaiseCanExecuteChanged();
            Commands[MoveBookMarkPrevItem].RaiseCanExecuteChanged();
            // The flag and the navigator visibility are updated explicitly after the list is
            // emptied, so the navigator hides right away.
            Model.HasBookMarkItem = false;
            OnPropertyChanged(() => BookMarkNavigatorVisible);
            if (BookMarkCollectionChanged != null)
            {
                BookMarkCollectionChanged(this, new ToolPattern.ComponentModel.EventArgs<EventLogDataItem>(null));
            }
        }

        #endregion

        #region FieldDragOut

        private void OnFieldDragOutCanExecute(object sender, CanExecuteEventArgs<EventLogDataItem> e)
        {
        }

        private void OnFieldDragOutExecuted(object sender, ExecutedEventArgs<EventLogDataItem> e)
        {
        }

        #endregion

        #region Bookmark Navigation
        private void OnBookMarkNextCanExecute(object sender, CanExecuteEventArgs<EventLogDataItem> e)
        {
            // The same rule applies to all four navigation commands: each is enabled only while at
            // least one bookmark exists.
            e.CanExecute = BookMarkItems.Count > 0;
        }

        private void OnBookMarkNextExecuted(object sender, ExecutedEventArgs<EventLogDataItem> e)
        {
            // Moving between bookmarks is left entirely to the model; this handler only forwards
            // the request.
            Model.NextBookMarkNavigator();
        }

        private void OnBookMarkFirstCanExecute(object sender, CanExecuteEventArgs<EventLogDataItem> e)
        {
            e.CanExecute = BookMarkItems.Count > 0;
        }

        private void OnBookMarkFirstExecuted(object sender, ExecutedEventArgs<EventLogDataItem> e)
        {
            Model.FirstBookMarkNavigator();
        }

        private void OnBookMarkLastCanExecute(object sender, CanExecuteEventArgs<EventLogDataItem> e)
        {
            e.CanExecute = BookMarkItems.Count > 0;
        }

        private void OnBookMarkLastExecuted(object sender, ExecutedEventArgs<EventLogDataItem> e)
        {
            Model.LastBookMarkNavigator();
        }

        private void OnBookMarkPrevCanExecute(object sender, CanExecuteEventArgs<EventLogDataItem> e)
        {
            e.CanExecute = BookMarkItems.Count > 0;
        }

        private void OnBookMarkPrevExecuted(object sender, ExecutedEventArgs<EventLogDataItem> e)
        {
            Model.PreviousBookMarkNavigator();
        }
        #endregion

        #region Print Report
        public bool PrintTrigger
        {
            get { return this.printTrigger; }
            // The value itself carries no meaning. Only its change matters, which is why Print
            // flips it rather than setting it to true.
            private set
            {
                this.printTrigger = value;
                this.OnPropertyChanged(() => PrintTrigger);
            }
        }

        public string DataSourceName
        {
            get { return this.dataSourceName; }
            set
            {
                dataSourceName = value;
                OnPropertyChanged(() => DataSourceName);
            }
        }

        public void Print(string dataSourceName)
        {
            // The data source name is stored before the trigger flips, so a view reacting to
            // PrintTrigger already sees the new name. Flipping means every call raises a change,
            // even two prints in a row.
            DataSourceName = dataSourceName;
            PrintTrigger = !PrintTrigger;
        }
        #endregion



    }
}
