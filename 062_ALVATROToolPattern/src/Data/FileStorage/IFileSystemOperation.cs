namespace ALVATRO.ToolPattern.Data.FileStorage
{
    /// <summary>
    /// Represent one operation on File system 
    /// </summary>
    public interface IFileSystemOperation
    {
        /// <summary>
        /// Execute the operation
        /// </summary>
        void Execute();
    }
}
