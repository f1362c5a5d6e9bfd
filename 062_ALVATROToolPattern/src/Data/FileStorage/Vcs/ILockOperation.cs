namespace ALVATRO.ToolPattern.Data.FileStorage.Vcs
{
    /// <summary>
    /// Lock operation on a file system
    /// </summary>
    public interface ILockOperation : IRemoteVcsOperation
    {
        /// <summary>
        /// Gets or sets the lock comment message
        /// </summary>
        string Message { get; set; }
    }
}
