namespace ALVATRO.ToolPattern.ServiceManagement.Collaboration
{
    /// <summary>
    /// Session Configuration
    /// </summary>
    public class SessionConfiguration
    {
        #region Properties

        /// <summary>
        /// Session Name
        /// </summary>
        public string SessionName { get; set; }

        /// <summary>
        /// Config File Name
        /// </summary>
        public string ConfigFileName { get; set; }

        /// <summary>
        /// Absolute Path of Directory of Config File.
        /// </summary>
        public string Directory { get; set; }

        #endregion

        #region Constructor

        /// <summary>
        /// Default Constructor
        /// </summary>
        /// <param name="sessionName"><see cref="SessionName"/></param>
        /// <param name="configFileName"><see cref="ConfigFileName"/></param>
        /// <param name="directory"><see cref="Directory"/></param>
        public SessionConfiguration(string sessionName, string configFileName, string directory)
        {
            // Directory and ConfigFileName are combined with Path.Combine when the session
            // configures its container, so a rooted ConfigFileName replaces Directory.
            this.SessionName = sessionName;
            this.ConfigFileName = configFileName;
            this.Directory = directory;
        }

        #endregion
    }
}
