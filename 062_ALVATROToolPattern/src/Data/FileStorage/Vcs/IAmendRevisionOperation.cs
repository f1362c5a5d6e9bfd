namespace ALVATRO.ToolPattern.Data.FileStorage.Vcs
{
    /// <summary>
    /// Define an Amend revision to a version controll repository
    /// </summary>
    public interface IAmendRevisionOperation : IRemoteVcsOperation
    {
        /// <summary>
        /// Gets or sets the revision number
        /// </summary>
        string Revision { get; set; }
        /// <summary>
        /// Gets or sets the commit message
        /// </summary>
        string Message { get; set; }
    }
}
