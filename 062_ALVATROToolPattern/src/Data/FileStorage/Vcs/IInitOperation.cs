using System;

namespace ALVATRO.ToolPattern.Data.FileStorage.Vcs
{
    /// <summary>
    /// Initialization operation on a file system
    /// </summary>
    public interface IInitOperation : IRemoteVcsOperation
    {
        /// <summary>
        /// Gets or sets the revision string
        /// </summary>
        string Revision { get; set; }
        /// <summary>
        /// Gets or sets a reference to the repository Uri
        /// </summary>
        Uri RepositoryUrl { get; set; }
        /// <summary>
        /// Gets or sets the bare repository creation flag
        /// </summary>
        bool CreateBareRepository { get; set; }
    }

}
