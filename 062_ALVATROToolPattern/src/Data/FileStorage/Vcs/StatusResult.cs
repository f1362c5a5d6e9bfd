namespace ALVATRO.ToolPattern.Data.FileStorage.Vcs
{
    /// <summary>
    /// The version status of one file system element, as found by a status operation.
    /// </summary>
    public class StatusResult
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="StatusResult"/> class.
        /// </summary>
        /// <param name="element">The element whose status was found.</param>
        /// <param name="status">The status of the element.</param>
        public StatusResult(IFileSystemElement element, VersionStatus status)
        {
            this.Element = element;
            this.Status = status;
        }

        /// <summary>
        /// Gets the element whose status was found.
        /// </summary>
        public IFileSystemElement Element { get; private set; }

        /// <summary>
        /// Gets the status of the element.
        /// </summary>
        public VersionStatus Status { get; private set; }
    }
}
