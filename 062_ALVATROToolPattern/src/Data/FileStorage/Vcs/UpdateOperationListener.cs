namespace ALVATRO.ToolPattern.Data.FileStorage.Vcs
{
    /// <summary>
    /// Listener registered on an update operation; told of each element the update changed.
    /// </summary>
    public abstract class UpdateOperationListener
    {
        /// <summary>
        /// Called for an element that the update changed.
        /// </summary>
        /// <param name="element">The updated element.</param>
        /// <param name="status">How the element was updated.</param>
        public abstract void NotifyUpdated(IFileSystemElement element, UpdateStatus status);
    }
}
