using System;
using System.Collections.Generic;

namespace ALVATRO.ToolPattern.Data.FileStorage
{
    /// <summary>
    /// A disk-based file system.
    /// </summary>
    public interface IFileSystem: IDisposable
    {
        /// <summary>
        /// Gets the root directory of the file system.
        /// </summary>
        IDirectory Root { get; }

        /// <summary>
        /// Gets a bool value indicating the file instance has been initilized.
        /// </summary>
        bool IsInitilized { get; }

        /// <summary>
        /// Gets the path of the file system.
        /// </summary>
        string Path { get; }
      
        /// <summary>
        /// Gets the current operation provider.
        /// </summary>
        IOperationsProvider OperationsProvider { get; }

        /// <summary>
        /// Filters the element an IEnumerable
        /// </summary>
        IEnumerable<T> FilterEach<T>(IEnumerable<T> elements) where T : class, IFileSystemElement;
        
        /// <summary>
        /// Initilize the file system.
        /// </summary>
        void Initialize();

        /// <summary>
        /// Persists the file system.
        /// </summary>
        void Persist();

        /// <summary>
        /// Gets the directory matching the given path.
        /// </summary>
        /// <param name="path">The Path to resolve to a directory.</param>
        /// <returns>The directory matching the given path.</returns>
        IDirectory ResolveDirectoryByPath(string path);

        /// <summary>
        /// Gets the file matching the given path.
        /// </summary>
        /// <param name="path">The Path to resolve to a file.</param>
        /// <returns>The file matching the given path.</returns>
        IFile ResolveFileByPath(string path);

        /// <summary>
        /// Registers a filter.
        /// </summary>
        /// <param name="filter">The filter to register</param>
        /// <returns>True if the filter was successfuly registered. False in other cases.</returns>
        bool RegisterFilter(IFilter<IFileSystemElement> filter);

        /// <summary>
        /// Unregisters a filter.
        /// </summary>
        /// <param name="filter">The filter to unregister</param>
        /// <returns>True if the filter was successfuly unregistered. False in other cases.</returns>
        bool UnregisterFilter(IFilter<IFileSystemElement> filter);

        /// <summary>
        /// Indicates if a filter was previously registered
        /// </summary>
        /// <param name="filter">The filter to check</param>
        /// <returns>True if the filter in already registered in the filesystem. False in other cases.</returns>
        bool HasFilter(IFilter<IFileSystemElement> filter);

        /// <summary>
        /// Removes the entire file system
        /// </summary>
        void Remove();
    }
}
