namespace ALVATRO.ToolPattern.Logging.LogSources
{
    /// <summary>
    /// Contract of a log category setting in logging configuration database.
    /// </summary>
    /// <seealso cref="ILoggingConfiguration"/>
    /// <seealso cref="ILogSourceSettings"/>
    public interface ILogCategorySettings
    {
        /// <summary>
        /// Uses the same uint type as the underlying values of LogCategory.
        /// </summary>
        uint Id { get; }

        string Name { get; }
    }
}
