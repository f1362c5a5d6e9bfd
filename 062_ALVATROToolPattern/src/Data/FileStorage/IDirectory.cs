using System.Collections.Generic;

namespace ALVATRO.ToolPattern.Data.FileStorage
{
    /// <summary>
    /// Represents a directory on the server's drive and defines its behavior.
    /// </summary>
    public interface IDirectory : IFileSystemElement
    {
        /// <summary>
        /// Gets the list of subdirectories.
        /// </summary>
        IEnumerable<IDirectory> SubDirectories { get; }
        
        /// <summary>
        /// Gets a value indicating the current directory is Root for its file system.
        /// </summary>
        bool IsRoot { get; }

        /// <summary>
        /// Gets a list of files using their information.
        /// </summary>
        IEnumerable<IFile> Files { get; }

        /// <summary>
        /// Creates the subdirectory with the specified name.
        /// </summary>
        /// <param name="directoryName">The name of the directory on the file system.</param>
        /// <returns>An instance of <see cref="IDirectory"/> representing the created subdirectory.</returns>
        IDirectory CreateSubDirectory(string directoryName);

        /// <summary>
        /// Deletes the current directory and its contents
        /// </summary>
        /// <param name="recursive">
        /// True if subdirectories and files should be deleted; otherwise, false.
        /// </param>
        void Delete(bool recursive);

        /// <summary>
        /// Moves the the content of the directory to the specified destination directory.
        /// </summary>
        /// <param name="destinationDirectory">Destination directory.</param>
        /// <returns>An instance of <see cref="IDirectory"/> representing the created destination directory..</returns>
        IDirectory CopyTo(IDirectory destinationDirectory);

        /// <summary>
        /// Creates the file with the specified name.
        /// </summary>
        /// <param name="fileName">The name of the file on the file system.</param>
        /// <returns>An instance of <see cref="IFile"/> representing the created file.</returns>
        IFile CreateFile(string fileName);
    }
}
