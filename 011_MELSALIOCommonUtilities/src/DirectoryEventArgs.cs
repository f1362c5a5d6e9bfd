#region Using Directives

using System.IO;
using MELSALIO.Common.Interface.EventArgs;

#endregion

namespace MELSALIO.Common.Utilities
{
    /// <summary>
    /// Directory event argument.
    /// </summary>
    public class DirectoryEventArgs : IDirectoryEventArgs 
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DirectoryEventArgs"/> class.
        /// </summary>
        /// <param name="path">The path.</param>
        public DirectoryEventArgs(string path)
        {
            // DirectoryInfo does not require the directory to exist; an invalid or null path
            // throws here.
            Directory = new DirectoryInfo(path);
        }

        /// <summary>
        /// Gets or sets the directory.
        /// </summary>
        /// <value>
        /// The directory.
        /// </value>
        public DirectoryInfo Directory { get; set; }
    }
}
