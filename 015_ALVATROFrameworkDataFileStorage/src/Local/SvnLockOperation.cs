using System.Collections.Generic;
using ALVATRO.ToolPattern.Data.FileStorage.Local;

namespace ALVATRO.Framework.Data.FileStorage.Local
{
    /// <summary>
    /// Local Svn lock file operation.
    /// </summary>
    public class SvnLockOperation : SvnLockOperationBase<LocalFile>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SvnLockOperation"/> class.
        /// </summary>
        /// <param name="file">The file to lock.</param>
        public SvnLockOperation(LocalFile file)
            : base(file)
        {
        }

        /// <summary>
        /// Gets the physical path (where the file is on disk) which can be used for locking the file..
        /// </summary>
        /// <returns>The paths for lock.</returns>
        protected override ICollection<string> GetPathsForLock()
        {
            // Locks work on the physical on-disk path of the working copy, so exactly one path is
            // returned.
            return new List<string> { File.GetPhysicalFullPath() };
        }
    }
}
