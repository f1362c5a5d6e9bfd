namespace ALVATRO.ToolPattern.Data.FileStorage.Vcs
{
    /// <summary>
    /// Unlock operation on a version control file syste,
    /// </summary>
    public interface IUnlockOperation : IRemoteVcsOperation
    {
        /// <summary>
        /// Gets or sets the indicator flag for unlocking an element whose lock has been stolen
        /// </summary>
        bool BreakLock { get; set; }
    }
}
