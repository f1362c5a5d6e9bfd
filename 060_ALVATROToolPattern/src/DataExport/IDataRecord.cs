namespace ALVATRO.ToolPattern.DataExport
{
    /// <summary>
    /// Defines properties for a data record.
    /// </summary>
    public interface IDataRecord
    {
        /// <summary>
        /// Gets the specified field value for the record.
        /// </summary>
        /// <param name="key">The key of the field.</param>
        object this[string key] { get; }
    }
}
