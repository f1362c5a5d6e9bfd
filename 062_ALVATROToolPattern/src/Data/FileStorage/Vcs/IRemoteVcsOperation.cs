using System.Net;

namespace ALVATRO.ToolPattern.Data.FileStorage.Vcs
{
    /// <summary>
    /// Represent an operation with an extenal vcs (method and parameters).
    /// </summary>
    public interface IRemoteVcsOperation : IFileSystemOperation
    {
        /// <summary>
        /// Gets or sets the credentials for operations requiring authentication such as repository checkout for example.
        /// </summary>
        NetworkCredential Credentials { get; set; }
    }
}
