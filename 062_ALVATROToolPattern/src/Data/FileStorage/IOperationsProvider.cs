namespace ALVATRO.ToolPattern.Data.FileStorage
{
	/// <summary>
	/// A provider for filesystem operations
	/// </summary>
	public interface IOperationsProvider
	{
        /// <summary>
        /// Returns an operation instance depending on the file system element's underlying implementation.
        /// </summary>
        /// <typeparam name="T">A IFileSystemOperations instance type</typeparam>
        /// <param name="element">the file system element</param>
        /// <returns>A IFileSystemOperations instance. Can return null if the file system element's underlying implementation does not implement the requested operation type</returns>
        T GetOperation<T>(IFileSystemElement element) where T : class, IFileSystemOperation;

        /// <summary>
        /// Indicates if a file system element instance in able to handle a given operation
        /// </summary>
        /// <typeparam name="T">A IFileSystemOperations instance type</typeparam>
        /// <param name="forFileSystemElement">the file system element</param>
        /// <returns>True if the file system element's underlying implementation is able to handle the operation. False in other cases.</returns>
        bool HasOperation<T>(IFileSystemElement forFileSystemElement) where T : class, IFileSystemOperation;

        /// <summary>
        /// Configure a provider to handle operations for a given file system
        /// </summary>
        void Configure(IFileSystem fileSystem);

 	}
}
