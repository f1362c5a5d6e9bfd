using System;

namespace ALVATRO.ToolPattern.Data.FileStorage.Virtual
{
    /// <summary>
    /// Mapping of a virtual filesystem (or repository)
    /// </summary>
    public interface IFileSystemMapping : IDisposable
    {
        /// <summary>
        /// Gets the root mapping of the virtual filesystem
        /// </summary>
        IDirectoryMapping RootMapping { get; }

        /// <summary>
        /// Gets the base path of the virtual filesystem
        /// </summary>
        string BasePath { get; }

        /// <summary>
        /// Persists the mapping.
        /// </summary>
        void Persist();

        /// <summary>
        /// Gets the physical path of the element named by the specified containing directory and name.
        /// </summary>
        /// <param name="parentMapiping">Containing directory mapping.</param>
        /// <param name="elementName">The name of the element.</param>
        /// <returns>The absolute physical path of the element.</returns>
        string GetPhysicalPath(IDirectoryMapping parentMapiping, string elementName);

        /// <summary>
        ///  Gets the physical path of the mapping by the specified containing directory and name
        /// </summary>
        /// <param name="parentMapiping">Containing directory mapping</param>
        /// <param name="elementName">The name of the element</param>
        /// <param name="isMapping">Mapping indicator</param>
        string GetPhysicalPath(IDirectoryMapping parentMapiping, string elementName, bool isMapping);

        /// <summary>
        /// Drop the virtual filesystem
        /// </summary>
        void Drop();
    }
}
