using ALVATRO.ToolPattern.Data.Exceptions;

namespace ALVATRO.Framework.Configuration.Exceptions
{
    /// <summary>
    /// The exception encapsulates the access failure to a configuration file for the configuration management services
    /// </summary>
    public class ConfigurationAccessException : DataAccessException
    {
        /// <summary>Gets the name of the file caused the exception.</summary>
        public string FileName { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ConfigurationAccessException"/> class.
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        /// <param name="fileName">The name of the file caused the exception.</param>
        public ConfigurationAccessException(string message, string fileName)
            : base(message)
        {
            // Stored as passed, null included, and fixed after construction since the setter is
            // private; callers catching the exception read the failing file from here.
            this.FileName = fileName;
        }
    }
}
