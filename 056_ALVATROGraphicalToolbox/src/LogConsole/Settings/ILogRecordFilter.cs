namespace ALVATRO.GraphicalToolbox.LogConsole.Settings
{
    /// <summary>
    /// Represnets log record filter settings.
    /// </summary>
    public interface ILogRecordFilter
    {
        /// <summary>
        /// Gets or setsregular expression pattern for filtering on activity id.
        /// </summary>
        string ActivityIdPattern { get; set; }

        /// <summary>
        /// Gets or sets regular expression pattern for filtering on category.
        /// </summary>
        string CategoryPattern { get; set; }

        /// <summary>
        /// Gets or sets regular expression pattern for filtering on log level.
        /// </summary>
        string LevelPattern { get; set; }

        /// <summary>
        /// Gets or sets regular expression pattern for filtering on log record domain name.
        /// </summary>
        string DomainNamePattern { get; set; }

        /// <summary>
        /// Gets or sets regular expression pattern for filtering on log record machine name.
        /// </summary>
        string MachineNamePattern { get; set; }

        /// <summary>
        /// Gets or sets regular expression pattern for filtering on log record process name.
        /// </summary>
        string ProcessNamePattern { get; set; }

        /// <summary>
        /// Gets or sets regular expression pattern for filtering on log record user name.
        /// </summary>
        string UserNamePattern { get; set; }

        /// <summary>
        /// Gets or sets regular expression pattern for filtering on log record user domain name.
        /// </summary>
        string UserDomainNamePattern { get; set; }

        /// <summary>
        /// Gets or sets regular expression pattern for filtering on log record event id.
        /// </summary>
        string EventIdPattern { get; set; }
    }
}
