namespace ALVATRO.ToolPattern.Data.FileStorage
{
    /// <summary>
    /// Interface for a visitor implementing visitor pattern on a FileSystem
    /// </summary>
    public interface IFileSystemVisitor
    {
        /// <summary>
        /// Visit a file element
        /// </summary>
        /// <param name="file">The file to visit</param>
        void Visit(IFile file);

        /// <summary>
        /// Visit a directory element
        /// </summary>
        /// <param name="directory">The directory to visit</param>
        void Visit(IDirectory directory);
    }
}
