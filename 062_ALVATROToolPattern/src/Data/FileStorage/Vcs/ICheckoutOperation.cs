namespace ALVATRO.ToolPattern.Data.FileStorage.Vcs
{
    /// <summary>
    /// Check out operation on a version control file system
    /// </summary>
    public interface ICheckoutOperation : IRemoteVcsOperation
    {
        /// <summary>
        /// Gets or sets the checkout operation's message
        /// </summary>
        string Message { get; set; }
    }
}
