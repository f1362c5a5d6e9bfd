namespace ALVATRO.ToolPattern.Data.FileStorage.Virtual
{
    /// <summary>
    /// Represent a file mapping
    /// </summary>
    public interface IFileMapping : IFileSystemElementMapping
    {
        /// <summary>
        /// Gets the absolute physical path of a file mapping. Fails if the mapping is not attached.
        /// </summary>
        string AbsolutePhyscialPath { get; }

        /// <summary>
        /// Gets the physical path of the file mapping. Fails if the mapping is attached.
        /// </summary>
        string PhysicalPath { get; }
    }
}
