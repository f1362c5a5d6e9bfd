using System.Collections.Generic;

namespace ALVATRO.ToolPattern.Data.FileStorage.Vcs
{
    /// <summary>
    /// Log operation on a file system, used to retrieve
    /// file history
    /// </summary>
    public interface ILogOperation : IRemoteVcsOperation
    {
        /// <summary>
        /// Returns the result of the log operation
        /// </summary>
        ICollection<RevisionLogEntry> RevisionLogEntries { get; }
    }
}
