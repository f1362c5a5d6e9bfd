namespace ALVATRO.ToolPattern.Data.FileStorage.Vcs
{
    /// <summary>
    /// Export depth
    /// </summary>
    public enum ExportDepth
    {
        /// <summary>
        /// Export the whole depth
        /// </summary>
        Infinity,
        /// <summary>
        /// Empty depth
        /// </summary>
        Empty,
        /// <summary>
        /// Export only local files
        /// </summary>
        Files,
        /// <summary>
        /// Export only sub directories
        /// </summary>
        Children
    }

    /// <summary>
    /// Export opertaion on a file system
    /// </summary>
    public interface IExportOperation : IFileSystemOperation
    {
        /// <summary>
        /// Gets or sets the destination directory path for the export operation
        /// </summary>
        string DestinationDirPath { get; set; }
        /// <summary>
        /// Gets or sets the destination directory for the export operation
        /// </summary>
        IDirectory DestinationDir { get; set; }
        /// <summary>
        /// Gets or sets the export depth
        /// </summary>
        ExportDepth Depth { get; set; }
        /// <summary>
        /// Gets or sets the overwrite export condition
        /// </summary>
        bool Overwrite { get; set; }
        /// <summary>
        /// Gets or sets the revision version string
        /// </summary>
        string Revision { get; set; }
    }
}
