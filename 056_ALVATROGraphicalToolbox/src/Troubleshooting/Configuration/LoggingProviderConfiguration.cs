namespace ALVATRO.GraphicalToolbox.Troubleshooting.Configuration
{
    /// <summary>
    /// Configuration of a provider that gathers the log files of a folder.
    /// </summary>
    [System.Serializable]
    public class LoggingProviderConfiguration : ContentProviderConfiguration, ILoggingProviderConfiguration
    {
        #region Properties

        /// <summary>
        /// The folder the log files are read from.
        /// </summary>
        public string Source { get; set; }

        #endregion

        #region Constructor

        public LoggingProviderConfiguration()
        {
        }

        public LoggingProviderConfiguration(string name, string source)
        {
            Name = name;
            Source = source;
        }

        #endregion
    }
}
