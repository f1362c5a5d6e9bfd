namespace ALVATRO.GraphicalToolbox.LogConsole.Settings
{
    using System.Collections.Generic;

    /// <summary>
    /// Represents settings for <see cref="ILogService"/>.
    /// </summary>
    public interface ILogServiceSettings
    {
        /// <summary>
        /// Gets log record filter.
        /// </summary>
        ILogRecordFilter RecordFilter { get; }

        /// <summary>
        /// Gets field mappings.
        /// </summary>
        IEnumerable<IFieldMappingSettings> FieldMappings { get; }
    }
}
