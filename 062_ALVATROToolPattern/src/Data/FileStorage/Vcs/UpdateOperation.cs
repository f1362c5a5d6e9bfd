namespace ALVATRO.ToolPattern.Data.FileStorage.Vcs
{
    /// <summary>
    /// Update status
    /// </summary>
    public enum UpdateStatus
    {
        /// <summary>
        /// Element added
        /// </summary>
        Added,
        /// <summary>
        /// Element deleted
        /// </summary>
        Deleted,
        /// <summary>
        /// Element updated
        /// </summary>
        Updated,
        /// <summary>
        /// Conflict occur during checkout
        /// </summary>
        Conflict,
        /// <summary>
        /// Element merge
        /// </summary>
        Merged
    }

    /// <summary>
    /// Update operation on a version control file system
    /// </summary>
    public interface IUpdateOperation : IRemoteVcsOperation
    {

        /// <summary>
        /// Gets or sets the revision
        /// </summary>
        string Revision { get; set; }

        /// <summary>
        /// Attach on update operation Listener
        /// </summary>
        void AddListener(UpdateOperationListener updateOperationListener);
    }
}
