namespace ALVATRO.ToolPattern.Data.FileStorage.Vcs
{
    /// <summary>
    /// Checkin operations to a version controll repository
    /// </summary>
    public interface ICheckinOperation : IRemoteVcsOperation
    {
        /// <summary>
        /// Gets or sets the checkin message associated to the checkin operation
        /// </summary>
        string Message { get; set; }

        /// <summary>
        /// Attach on checkin commit Listener
        /// </summary>
        void AddListener(CheckinListener listener);

        /// <summary>
        /// Gets the revision after a checkin operation
        /// </summary>
        string Revision { get; }

        /// <summary>
        /// Indicate if the changes are commited at the end of the checkin operation
        /// </summary>
        bool ChangesAreCommitted { get; }

        /// <summary>
        /// Gets or sets if the checkin operation is recursivelly applied to the subdirectories
        /// </summary>
        bool Recursive { get; set; }
    }
}
