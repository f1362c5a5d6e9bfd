namespace ALVATRO.ToolPattern.Data
{
    /// <summary>
    /// What data should be retrieved using the repository.
    /// </summary>
    public enum FilterType
    {
        /// <summary>
        /// Only commited data should be retrieved.
        /// </summary>
        FilterCommitted,
        /// <summary>
        /// All data, including changes, should be retrieved.
        /// </summary>
        FilterAll
    }
}
