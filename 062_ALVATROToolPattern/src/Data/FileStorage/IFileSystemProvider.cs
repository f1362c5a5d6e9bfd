using System;

namespace ALVATRO.ToolPattern.Data.FileStorage
{
    /// <summary>
    /// File system provider interface
    /// </summary>
    public interface IFileSystemProvider
    {
        /// <summary>
        /// Creates a new instance of an <see cref="IFileSystem"/> from an URI.
        /// </summary>
        /// <param name="path">The path identifying the root of the file system.</param>
        /// <returns>An instance of a <see cref="IFileSystem"/>.</returns>
        IFileSystem GetFileSystem(Uri path, IOperationsProvider operationsProvider);
    }
}
