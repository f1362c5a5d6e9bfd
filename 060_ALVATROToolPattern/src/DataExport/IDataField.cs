namespace ALVATRO.ToolPattern.DataExport
{
    /// <summary>
    /// Describes a field that can be exported.
    /// </summary>
    public interface IDataField
    {
        /// <summary>
        /// Gets the name of the field.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets the header to be presented to the user.
        /// </summary>
        string Header { get; }

        /// <summary>
        /// Gets a string that describes the format of the field.
        /// </summary>
        string Format { get; }
    }
}
