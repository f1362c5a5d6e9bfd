namespace ALVATRO.ToolPattern.Logging.LogSources
{
    using System.Collections.Generic;

    /// <summary>
    /// Defines functionality for logging configuration.
    /// </summary>
    public interface ILoggingConfiguration
    {
        /// <summary>
        /// Identifies this logging configuration, which holds the Sources and Categories below.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets the log sources.
        /// </summary>
        /// <value>The sources.</value>
        /// <seealso cref="ILogSourceSettings"/>
        ICollection<ILogSourceSettings> Sources { get; }

        /// <summary>
        /// Gets the categories.
        /// </summary>
        /// <value>The categories.</value>
        /// <seealso cref="ILogCategorySettings"/> <seealso cref="ILoggingConfiguration"/>
        ICollection<ILogCategorySettings> Categories { get; }
    }
}
