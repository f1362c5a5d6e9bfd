namespace ALVATRO.GraphicalToolbox.LogConsole.Settings
{
    using System.Collections.Generic;

    /// <summary>
    /// Represent settings for log source.
    /// </summary>
    public interface ILogSourceSettings
    {
        /// <summary>
        /// Gets or sets plugin type.
        /// </summary>
        string PluginType { get; set; }

        /// <summary>
        /// Gets or sets source uri.
        /// </summary>
        string SourceUri { get; set; }

        /// <summary>
        /// Gets or sets timestamp field name.
        /// </summary>
        string TimeStampFieldName { get; set; }

        /// <summary>
        /// Gets field mappings.
        /// </summary>
        IEnumerable<IFieldMappingSettings> FieldMappings { get; }
    }
}
