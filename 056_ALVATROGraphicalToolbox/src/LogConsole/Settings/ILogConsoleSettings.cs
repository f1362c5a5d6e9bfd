namespace ALVATRO.GraphicalToolbox.LogConsole.Settings
{
    /// <summary>
    /// Represents settings for Log console.
    /// </summary>
    public interface ILogConsoleSettings
    {
        /// <summary>
        /// Gets or sets name of log console settings.
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// Gets or sets resource key.
        /// </summary>
        string ResourceKey { get; set; }

        /// <summary>
        /// Gets or sets resource name.
        /// </summary>
        string ResourceName { get; set; }

        /// <summary>
        /// Gets or sets region name.
        /// </summary>
        string RegionName { get; set; }

        /// <summary>
        /// Gets log service settings.
        /// </summary>
        ILogServiceSettings LogService { get; }

        /// <summary>
        /// Gets log source settings.
        /// </summary>
        ILogSourceSettings LogSource { get; }
    }
}
