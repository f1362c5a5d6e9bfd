namespace ALVATRO.GraphicalToolbox.LogConsole.Screens
{
    using System.Collections.Generic;
    using ALVATRO.GraphicalToolbox.EventLogGrid;

    /// <summary>
    /// Represnt interface to <see cref="LogConsoleModelView"/>.
    /// </summary>
    public interface ILogConsoleModelView
    {  
        /// <summary>
        /// Gets <see cref="IEventLogGridModelView"/>.
        /// </summary>       
        IEventLogGridModelView EventLogGridModelView { get; }

        /// <summary>
        /// Append to grid field preferences
        /// </summary>
        /// <param name="fieldPreferences">iteration of field preferences</param>
        void AppendFieldPreferences(IEnumerable<FieldPreference> fieldPreferences);

        /// <summary>
        /// Appnend log to grid.
        /// </summary>
        /// <param name="item">Event log item.</param>
        void AppendLog(EventLogDataItem item);

        /// <summary>
        /// Appends logs to grid.
        /// </summary>
        /// <param name="items">Event log items.</param>
        void AppendLogs(IEnumerable<EventLogDataItem> items);
    }
}
