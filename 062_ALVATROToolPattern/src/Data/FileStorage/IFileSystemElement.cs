using System;

namespace ALVATRO.ToolPattern.Data.FileStorage
{
    /// <summary>
    /// Represents the handling of a file system item and defines its behavior.
    /// </summary>
    public interface IFileSystemElement
    {
        /// <summary>
        /// Gets the name of the item, including the extension.
        /// </summary>
        string Name { get; }
        
        /// <summary>
        /// Determines if the item exists.
        /// </summary>
        bool Exists { get; }

        /// <summary>
        /// Returns the parent for the item.
        /// </summary>
        IDirectory Parent { get; }
        
        /// <summary>
        /// Gets the creation time for the item.
        /// </summary>
        DateTime CreationTime { get; }

        /// <summary>
        /// Gets the date when the item was last modified.
        /// </summary>
        DateTime LastWriteTime { get; }

        /// <summary>
        /// Gets the date when the item was last accessed.
        /// </summary>
        DateTime LastAccessTime { get; }
        
        /// <summary>
        /// Gets a value indicating whether or not the item is hidden.
        /// </summary>
        bool IsHidden { get; }

        /// <summary>
        /// Gets a reference to the current item's file system.
        /// </summary>
        IFileSystem FileSystem { get; }

        /// <summary>
        /// Gets the path to the item.
        /// </summary>
        string Path { get; }

        /// <summary>
        /// Deletes the item.
        /// </summary>
        void Delete();

        /// <summary>
        /// Renames the current item using the specified name.
        /// </summary>
        /// <param name="newName">The new name.</param>
        void Rename(string newName);

        /// <summary>
        /// Moves the path from directory.
        /// </summary>
        /// <param name="directory">The destination directory.</param>
        void MoveTo(IDirectory directory);
        
        /// <summary>
        /// Indicates if the file system element instance if able to handle the specified operation
        /// </summary>
        /// <typeparam name="T">The file system operation to check</typeparam>
        /// <returns>True if the file system element underlying implementation is able to hande the provided operation. False in other cases.</returns>
        bool IsSupporting<T>() where T : class, IFileSystemOperation;

        /// <summary>
        /// Returns an IFileSystemOperation instance corresponding to the FileSystemElement's implementation
        /// </summary>
        /// <typeparam name="T">The file system operation to return</typeparam>
        /// <returns>A file system operation, or null if the file system element underlying implementation does not handle the operation</returns>
        T GetOperation<T>() where T : class, IFileSystemOperation;

        /// <summary>
        /// Accept a visitor and implement the Visitor pattern
        /// </summary>
        void Accept(IFileSystemVisitor visitor);
    }   
}
