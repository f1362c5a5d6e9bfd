namespace ALVATRO.GraphicalToolbox.Troubleshooting.Configuration
{
    /// <summary>
    /// Represents configuration for ftp server.
    /// </summary>
    public interface IFtpSettings
    {
        /// <summary>
        /// Gets or sets location.
        /// </summary>
        string Location { get; set; }

        /// <summary>
        /// Gets or sets user name.
        /// </summary>
        string UserName { get; set; }

        /// <summary>
        /// Gets or sets password.
        /// </summary>
        string Password { get; set; }
    }
}
