namespace ALVATRO.GraphicalToolbox.LogConsole.Settings
{
    /// <summary>
    /// Represents settings for mapping log record fields.
    /// </summary>
    public interface IFieldMappingSettings
    {
        /// <summary>
        /// Gets or sets field name.
        /// </summary>
        string FieldName { get; set; }

        /// <summary>
        /// Gets or sets field label.
        /// </summary>
        string FieldLabel { get; set; }

        /// <summary>
        /// Gets or sets field type.
        /// </summary>
        string FieldType { get; set; }

        /// <summary>
        /// Gets or sets field width.
        /// </summary>
        int FieldWidth { get; set; }
    }
}
