/*
 * Holds one row of an event log grid as a bindable object. Fixed properties such as timestamp,
 * colors, bookmark state and id raise change notifications. Any other column lives in a
 * string-keyed bag reached through the indexer. A note is the bag entry under NoteFieldName, and
 * Note and HasNotes are computed from it, so the indexer setter raises their notifications too.
 */
using System.Collections.Generic;
using System.Windows.Media;
using ALVATRO.ToolPattern.ComponentModel;
using ALVATRO.GraphicalToolbox.Timestamp;
using System;

namespace ALVATRO.GraphicalToolbox.EventLogGrid
{
    public class EventLogDataItem : PropertyChangedBase
    {
        public const string NoteFieldName = "Note";

        private string _eventId;
        private string _timeStampPresentation;
        private GmtTimestamp _timestamp;
        private Color? _eventColor;
        private Color? _eventBackColor;
        /// <summary>
        /// Backing store for the indexer, keyed by column name; values can be anything, including
        /// null.
        /// </summary>
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();
        private int id;
        private bool isBookMarked;

        public string InternalEventId
        {
            get { return _eventId; }
            set 
            { 
                _eventId = value;
                OnPropertyChanged("InternalEventId");
            }
        }

        public string TimeStampPresentation
        {
            get { return _timeStampPresentation; }
            // Private, so the text only changes through UpdateTimestampPresentation and is never
            // recomputed from TimeStamp.
            private set 
            { 
                _timeStampPresentation = value;
                OnPropertyChanged("TimeStampPresentation");
            }
        }
        public GmtTimestamp TimeStamp
        {
            get { return _timestamp; }
            set 
            { 
                _timestamp = value;
                OnPropertyChanged("TimeStamp");
            }
        }

        public object this[string key]
        {
            get
            {
                // A missing key yields null instead of KeyNotFoundException, so a binding to a
                // column absent from this row shows an empty cell.
                if (!_values.ContainsKey(key))
                {
                    return null;
                }
                return _values[key];
            }
            set 
            {
                _values[key] = value;
                OnPropertyChanged(key);
                // "Item[]" is the name WPF listens for to refresh indexer bindings such as
                // [Category], in addition to the plain key raised above.
                OnPropertyChanged("Item[]");
                if (key == NoteFieldName)
                {
                    // Note and HasNotes have no setters, so their change events must be raised
                    // here whenever the note entry is written.
                    OnPropertyChanged(NoteFieldName);
                    OnPropertyChanged("HasNotes");
                }
            }
        }

        public string Note
        {
            // Throws InvalidCastException if a non-string was stored under the note key; a missing
            // or null entry gives null.
            get { return (string)this[NoteFieldName]; }
        }

        public bool HasNotes
        {
            get { return !string.IsNullOrEmpty(Note); }
        }

        public Color? EventColor
        {
            // Never returns null: an unset or null color reads as black, and below an unset
            // background reads as transparent.
            get { return _eventColor ?? Colors.Black; }
            set 
            { 
                _eventColor = value;
                OnPropertyChanged("EventColor");
            }
        }
        public Color? EventBackColor
        {
            get { return _eventBackColor ?? Colors.Transparent; }
            set 
            { 
                _eventBackColor = value;
                OnPropertyChanged("EventBackColor");
            }
        }

        /// <summary>
        /// These auto-properties raise no change notification, so bound views do not see later
        /// updates to them.
        /// </summary>
        public object DataObject { get; set; }
        public string Description { get; set; }

        public TimeZoneInfo TimeZone { get; set; }

        public int LogDataItemID
        {
            get { return id; }
            set
            {
                id = value;
                OnPropertyChanged("LogDataItemID");
            }
        }

        public bool IsBookMarked
        {
            get { return isBookMarked; }
            set
            {
                isBookMarked = value;
                OnPropertyChanged("IsBookMarked");
            }
        }

        public EventLogDataItem()
        {
            Description = string.Empty;
        }

        public void UpdateTimestampPresentation(string timestampPresentation)
        {
            TimeStampPresentation = timestampPresentation;
        }
    }
}
