using System;

namespace ALVATRO.ToolPattern.Data.FileStorage.Virtual
{
    /// <summary>
    /// Mapping of a virtual fileSystem element (file or directory)
    /// </summary>
    public interface IFileSystemElementMapping
    {
        /// <summary>
        /// Gets / Sets the name of the element.
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// Indocates if the mapping is attached to a directory
        /// </summary>
        bool IsAttached { get; }

        /// <summary>
        /// Gets or sets the parent mapping.
        /// </summary>
        IDirectoryMapping Parent { get; set; }

        /// <summary>
        /// Gets the path of the filesystem element
        /// </summary>
        string Path { get; }

        /// <summary>
        /// Gets the path of the element in the mapping
        /// </summary>
        string MappingPhysicalPath { get; }

        /// <summary>
        /// Triggers when the mapping element state changes.
        /// </summary>
        event EventHandler Changed;
    }
}
