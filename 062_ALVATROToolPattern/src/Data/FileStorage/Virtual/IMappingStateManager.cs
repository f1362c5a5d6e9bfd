using System.Collections.Generic;

namespace ALVATRO.ToolPattern.Data.FileStorage.Virtual
{
    /// <summary>
    /// Tracks pending mapping changes in three sets until Flush.
    /// </summary>
    public interface IMappingStateManager
    {
        /// <summary>
        /// Attach an mapping element
        /// </summary>
        void Attach(IFileSystemElementMapping elementMapping);

        /// <summary>
        /// Add a mapping element
        /// </summary>
        void Add(IFileSystemElementMapping elementMapping);

        /// <summary>
        /// Remove a mapping element
        /// </summary>
        void Remove(IFileSystemElementMapping elementMapping);

        /// <summary>
        /// Gets an enumeration of all elements to add
        /// </summary>
        IEnumerable<IFileSystemElementMapping> Added { get; }

        /// <summary>
        /// Mappings registered through Remove, pending deletion.
        /// </summary>
        IEnumerable<IFileSystemElementMapping> Removed { get; }

        /// <summary>
        /// Attached mappings whose state has changed since the last flush.
        /// </summary>
        IEnumerable<IFileSystemElementMapping> Changed { get; }

        /// <summary>
        /// Clears the pending Added, Removed and Changed sets.
        /// </summary>
        void Flush();
    }
}
