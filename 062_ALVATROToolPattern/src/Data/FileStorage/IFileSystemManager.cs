using System;

namespace ALVATRO.ToolPattern.Data.FileStorage
{
    /// <summary>
    /// File system helper
    /// </summary>
    public interface IFileSystemManager
    {
        /// <summary>
        /// Resolves the file system from a Uri
        /// </summary>
        /// <param name="rootUri">The file system</param>
        /// <returns>A file system </returns>
        IFileSystem ResolveFileSystem(Uri rootUri);

        /// <summary>
        /// Registers a file system provider for a set of schemas
        /// </summary>
        /// <param name="provider">The file system provider</param>
        /// <param name="schemas">the set of schemas</param>
        void RegisterProvider(IFileSystemProvider provider, params string[] schemas);

        /// <summary>
        /// Indicate if a file system provider is already registered for a schema
        /// </summary>
        /// <param name="schema">The schema to check</param>
        /// <returns>A bool value indicating a provider for the schema is already registered</returns>
        bool HasProviderForSchema(string schema);
    }
}
