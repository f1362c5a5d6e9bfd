/*
 * Carries a file as event data: the constructor wraps the given path in a FileInfo, which stores
 * the path without requiring the file to exist yet.
 */
using System;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.EventArgs;
using System.IO;


namespace MELSALIO.PSxBuilder.AppConverter.V2.Utilities.EventArgs
{
    public class FileEventArgs : IFileEventArgs
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="filePath">File path</param>
        public FileEventArgs(String filePath)
        {
            File = new FileInfo(filePath);
        }

        public FileInfo File { get; set; }
    }
}
