namespace ALVATRO.ToolPattern.Data.FileStorage.Virtual
{
    /// <summary>
    /// Virtual filesystem interface
    /// </summary>
    public interface IVirtualFileSystem : IFileSystem
    {
        /// <summary>
        /// Gets the mapping of the filesystem
        /// </summary>
        IFileSystemMapping Mapping { get; }
    }
}
