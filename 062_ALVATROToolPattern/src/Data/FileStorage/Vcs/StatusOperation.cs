using System;
using System.Collections.Generic;

namespace ALVATRO.ToolPattern.Data.FileStorage.Vcs
{
    /// <summary>
    /// Status result of Version controlled operations
    /// </summary>
    public enum VersionStatus
    {
        /// <summary>
        /// Unknown Version Status
        /// </summary>
        Unknown,
        /// <summary>
        /// Normal Version Status
        /// </summary>
        Normal,
        /// <summary>
        /// Non versioned Version Status
        /// </summary>
        NotVersioned,
        /// <summary>
        ///  Deleted Version Status
        /// </summary>
        Deleted,
        /// <summary>
        /// Modified Version Status
        /// </summary>
        Modified,
        /// <summary>
        /// Missing Version Status
        /// </summary>
        Missing,
        /// <summary>
        /// Conflicted Version Status
        /// </summary>
        Conflicted
    }

    /// <summary>
    /// Status operation of Version controlled File system
    /// </summary>
    public interface IStatusOperation : IFileSystemOperation
    {
        /// <summary>
        /// Version control file status array
        /// </summary>
        ICollection<StatusResult> Statuses { get; }
    }
}
