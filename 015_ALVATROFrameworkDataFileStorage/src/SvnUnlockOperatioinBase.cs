using System.Collections.Generic;
using System.Text;
using SharpSvn;
using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.Data.FileStorage;
using ALVATRO.ToolPattern.Data.FileStorage.Exceptions;
using ALVATRO.ToolPattern.Data.FileStorage.Vcs;
using ALVATRO.ToolPattern.Logging;

namespace ALVATRO.Framework.Data.FileStorage
{
    /// <summary>
    /// Base class for svn unlock operation.
    /// </summary>
    /// <typeparam name="T">The file system element type.</typeparam>
    public abstract class SvnUnlockOperatioinBase<T> : SvnRemoteOperationBase, IUnlockOperation
        where T : class, IFile
    {
        /// <summary>
        /// The file to unlock.
        /// </summary>
        protected T file;

        /// <summary>
        /// Initializes a new instance of the <see cref="SvnUnlockOperatioinBase{T}"/> class.
        /// </summary>
        /// <param name="file">The file to unlock.</param>
        protected SvnUnlockOperatioinBase(T file)
        {
            Requires.NotNull(file, "file");
            this.file = file;
        }

        /// <summary>
        /// Gets or sets a value indicating whether to break an exists lock (default is false).
        /// </summary>
        /// <value><c>true</c> if to break an exists lock; otherwise, <c>false</c>.</value>
        public bool BreakLock { get; set; }

        /// <summary>
        /// Executes the unlock file operation.
        /// </summary>
        public override void Execute()
        {
            var pathsForUnlock = GetPathsForUnlock();

            try
            {
                // With BreakLock set, a lock held by someone else is removed. Otherwise this
                // working copy must hold the lock token.
                this.Execute(client => client.Unlock(pathsForUnlock, new SvnUnlockArgs { BreakLock = BreakLock }));
            }
            catch (SvnClientMissingLockTokenException e)
            {
                // A missing lock token means this working copy does not own the lock being
                // released.
                throw new VcsOperationException(Messages.UnlockNotAvailable, e);
            }

            // Broken locks are logged, because they remove another user's lock. Every path is
            // followed by ", ".
            if (BreakLock)
            {
                var stringBuilder = new StringBuilder();
                foreach (var path in pathsForUnlock)
                {
                    stringBuilder.Append(path);
                    stringBuilder.Append(", ");
                }

                Logger.Information(LogConstants.LogSource, 3u, string.Format("The lock on paths '{0}', has been broken", stringBuilder), string.Empty);
            }
        }

        /// <summary>
        /// Gets the paths for unlock.
        /// </summary>
        /// <returns>The paths for unlock.</returns>
        protected abstract ICollection<string> GetPathsForUnlock();
    }
}
