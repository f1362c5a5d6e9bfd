using System.IO;

namespace ALVATRO.ToolPattern.Data.FileStorage
{
    /// <summary>
    /// Represents a file on the server's drive and defines its behavior.
    /// </summary>
    public interface IFile : IFileSystemElement
    {
        /// <summary>
        /// Gets the extension of the file.
        /// </summary>
        string Extension { get; }
        
        /// <summary>
        /// Opens the file in read mode.
        /// </summary>
        /// <returns>A stream to the opened file.</returns>
        Stream OpenRead();

        /// <summary>
        /// Opens the file in write mode.
        /// </summary>
        /// <returns>A stream to the opened file.</returns>
        Stream OpenWrite();

        /// <summary>
        /// Moves the path from file to destinationfile. 
        /// </summary>
        /// <param name="directory">The destination directory.</param>
        /// <returns>An instance of the copied file.</returns>
        IFile CopyTo(IDirectory directory);
    }
}
