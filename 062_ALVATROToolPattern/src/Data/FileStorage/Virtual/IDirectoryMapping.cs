using System.Collections.Generic;

namespace ALVATRO.ToolPattern.Data.FileStorage.Virtual
{
    /// <summary>
    /// Mapping of a virtual directory
    /// </summary>
    public interface IDirectoryMapping : IFileSystemElementMapping
    {
        /// <summary>
        /// Indicates if the mapping represents a directory with subdirectories.
        /// </summary>
        bool HasChilds { get; }

        /// <summary>
        /// Returns the list of mapping for subdirectories
        /// </summary>
        ICollection<IDirectoryMapping> SubDirectoryMappings { get; }

        /// <summary>
        /// Returns the list of file mappings
        /// </summary>
        ICollection<IFileMapping> FileMappings { get; }

        /// <summary>
        /// Returns the mapping for a given file (if exist)
        /// </summary>
        /// <param name="fileName">the file name</param>
        /// <returns>the File mapping instance</returns>
        IFileMapping GetMappingForFile(string fileName);

        /// <summary>
        /// Returns the mapping for a given subdirectory (if exist)
        /// </summary>
        /// <param name="subDirectoryName">the subdirectory name</param>
        /// <returns>the Subdirctory Mapping instance</returns>
        IDirectoryMapping GetMappingForSubDirectory(string subDirectoryName);

        /// <summary>
        /// Register a subdirectory mapping to deletion
        /// </summary>
        /// <param name="subDirectoryMapping">The subdirectory to deleting</param>
        void Delete(IDirectoryMapping subDirectoryMapping);


        /// <summary>
        /// Register a file mapping to deletion
        /// </summary> 
        /// <param name="fileMapping">The file to deleting</param>
        void Delete(IFileMapping fileMapping);

        /// <summary>
        /// Indicates if a subdirectory mapping exist for a given directory name
        /// </summary>
        /// <param name="dirName">The subdirectory name</param>
        /// <returns>True if the subdirectory mapping exist. False in other cases</returns>
        bool HasMappingForSubDirectory(string dirName);

        /// <summary>
        /// Indicate if a file mapping exist for a given file name
        /// </summary>
        /// <param name="fileName">The file name.</param>
        /// <returns>True if the mapping exist. False in other cases</returns>
        bool HasMappingForFile(string fileName);

    }
}
