namespace ALVATRO.ToolPattern.Data
{
    /// <summary>
    /// The type of repository change that has been performed.
    /// </summary>
    public enum RepositoryChangeType
    {
        /// <summary>
        /// No specified change.
        /// </summary>
        None = 0,

        /// <summary>
        /// Data has been retrieved or is about to be retrieved.
        /// </summary>
        Get = 1,

        /// <summary>
        /// Data has been added or is about to be added.
        /// </summary>
        Add = 2,

        /// <summary>
        /// Data has been updated or is about to be updated.
        /// </summary>
        Update = 3,

        /// <summary>
        /// Data has been deleted or is about to be deleted.
        /// </summary>
        Delete = 4
    }
}
