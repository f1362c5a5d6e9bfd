namespace ALVATRO.ToolPattern.Data.FileStorage.Virtual
{
    /// <summary>
    /// Factory interface for FileSystemMapping instances
    /// </summary>
    public interface IFileSystemMappingFactory
    {
        /// <summary>
        /// Creates a mapping instance for a virtual filesystem.
        /// </summary>
        /// <param name="virtualFileSystem">The virtual filesystem.</param>
        /// <returns>A mapping instance.</returns>
        IFileSystemMapping CreateMappingFor(IVirtualFileSystem virtualFileSystem);
    }
}
