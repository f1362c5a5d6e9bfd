using System.Collections.Generic;
using ALVATRO.ToolPattern.Data.FileStorage.Local;

namespace ALVATRO.Framework.Data.FileStorage.Local
{
    /// <summary>
    /// Local Svn unlock file operation.
    /// </summary>
    public class SvnUnlockOperation : SvnUnlockOperatioinBase<LocalFile>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SvnUnlockOperation"/> class.
        /// </summary>
        /// <param name="file">The file.</param>
        public SvnUnlockOperation(LocalFile file)
            : base(file)
        {
        }

        /// <summary>
        /// Gets the paths for unlock.
        /// </summary>
        /// <returns>The paths for unlock.</returns>
        protected override ICollection<string> GetPathsForUnlock()
        {
            // This returns a single entry, the physical on-disk path of the wrapped file.
            return new List<string> { this.file.GetPhysicalFullPath() };
        }
    }
}
