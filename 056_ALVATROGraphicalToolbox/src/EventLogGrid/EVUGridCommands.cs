namespace ALVATRO.GraphicalToolbox.EventLogGrid
{
    using System.Diagnostics.CodeAnalysis;
    using ALVATRO.GraphicalToolbox.Timestamp;

    /// <summary>
    /// EVU Grid commands that allows control item collection changes.
    /// </summary>
    public static class EVUGridCommands
    {
        /// <summary>
        /// Represents field item draged out.
        /// </summary>
        public const string GridFieldDragedOut = "http://vendor.example/modules/loganalyzer/events/GridFieldDragedOut";

        /// <summary>
        /// Represents bookmark colection  changer
        /// </summary>
        public const string BookMarkCollectionChanged = "http://vendor.example/modules/loganalyzer/events/bookmarkcollectionchanged";

        /// <summary>
        /// Represents shifted time zone changes.
        /// </summary>
        public const string ShiftedTimeZoneChanged = "http://vendor.example/modules/loganalyzer/events/shiftedtimezonechanged";
    }
}
