namespace ALVATRO.ToolPattern.Logging.LogSources
{
    using System.Collections.Generic;

    /// <summary>
    /// Defines functionality for log source settings.
    /// </summary>
    public interface ILogSourceSettings
    {
        /// <summary>
        /// Gets the name of the source.
        /// </summary>
        /// <value>The name of the source.</value>
        string Name
        { get; }

        /// <summary>
        /// Gets the log level specified for source.
        /// </summary>
        /// <value>The log level.</value>
        /// <seealso cref="LogLevel">LogLevel - Specifies levels for the log message filtering.</seealso>
        LogLevel LogLevel
        { get; }

        /// <summary>
        /// Gets the categories specified for source.
        /// </summary>
        /// <value>The categories.</value>
        /// <seealso cref="ILogCategorySettings"/>
        ICollection<int> Categories
        { get; }

        /// <summary>
        /// Sets the log level.
        /// </summary>
        /// <param name="logLevel">The new log level.</param>
        void SetLogLevel(LogLevel logLevel);

        /// <summary>
        /// Enables the category.
        /// </summary>
        /// <param name="categoryID">The category ID.</param>
        void EnableCategory(int categoryID);

        /// <summary>
        /// Disables the category.
        /// </summary>
        /// <param name="categoryID">The category ID.</param>
        void DisableCategory(int categoryID);
    }
}
