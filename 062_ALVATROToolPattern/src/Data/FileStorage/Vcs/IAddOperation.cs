namespace ALVATRO.ToolPattern.Data.FileStorage.Vcs
{
    /// <summary>
    /// Add elements to a version controll repository
    /// </summary>
    public interface IAddOperation : IRemoteVcsOperation
    {
        /// <summary>
        /// Gets/Sets a value indicating if the add operation should be commited
        /// </summary>
        bool AutoCommit { get; set; }
        /// <summary>
        /// Gets the commit message
        /// </summary>
        string Message { get; set; }
    }
}
