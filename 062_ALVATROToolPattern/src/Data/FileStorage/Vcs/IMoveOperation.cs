namespace ALVATRO.ToolPattern.Data.FileStorage.Vcs
{
    /// <summary>
    /// Move operation with a version control file system.
    /// </summary>
    public interface IMoveOperation : IRemoteVcsOperation
    {
        /// <summary>
        /// Gets/Sets the new file's path
        /// </summary>
        string ToFilePath { get; set; }
        /// <summary>
        /// Gets/Sets the message of the move operation
        /// </summary>
        string Message { get; set; }
    }
}
