namespace MELSALIO.Common.Utilities
{
    using MELSALIO.Common.Interface.EventArgs;
    using System.IO;

    /// <summary>
    /// Represents the EventArgs relative to a file.
    /// </summary>
    public class FileEventArgs : IFileEventArgs
    {
        #region Properties (1) 

        /// <summary>
        /// Gets or sets the <see cref="FileInfo"/> corresponding to the file that is created.
        /// </summary>
        public FileInfo File { get; set; }

        #endregion Properties 

        #region Constructors (1) 

        /// <summary>
        /// Initializes a new instance of <see cref="FileEventArgs"/> with 
        /// the specified <see cref="FileInfo"/> object.
        /// </summary>
        /// <param name="filePath">
        /// The path to the created file.
        /// </param>
        public FileEventArgs(string filePath)
        {
            // FileInfo does not touch the disk here, so the file need not exist yet. A null or
            // empty path throws.
            File = new FileInfo(filePath);
        }

        #endregion Constructors 

    }
}
