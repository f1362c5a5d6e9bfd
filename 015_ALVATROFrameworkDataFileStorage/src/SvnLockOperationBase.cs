using System.Collections.Generic;
using SharpSvn;
using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.Data.FileStorage;
using ALVATRO.ToolPattern.Data.FileStorage.Exceptions;
using ALVATRO.ToolPattern.Data.FileStorage.Vcs;

namespace ALVATRO.Framework.Data.FileStorage
{
    /// <summary>
    /// The base class for svn lock operation.
    /// </summary>
    /// <typeparam name="T">The file system element type</typeparam>
    public abstract class SvnLockOperationBase<T> : SvnRemoteOperationBase, ILockOperation
        where T : class, IFile
    {
        private readonly T file;

        /// <summary>
        /// Initializes a new instance of the <see cref="SvnLockOperationBase{T}"/> class.
        /// </summary>
        /// <param name="file">The file to lock.</param>
        protected SvnLockOperationBase(T file)
        {
            Requires.NotNull(file, "file");
            this.file = file;
        }

        /// <summary>
        /// Gets the file the lock operation is performed for.
        /// </summary>
        protected T File
        {
            get { return this.file; }
        }

        /// <summary>
        /// Gets or sets the lock message.
        /// </summary>
        /// <value>The lock message.</value>
        public string Message { get; set; }

        /// <summary>
        /// Executes the lock file operation.
        /// </summary>
        /// <exception cref="VcsFileLockedException">in case the file is already locked.</exception>
        public override void Execute()
        {
            var paths = this.GetPathsForLock();
            try
            {
                // Every path is locked in one client call, with Message as the lock comment, which
                // may be null.
                this.Execute(client => client.Lock(paths, new SvnLockArgs { Comment = Message }));
            }
            catch (SvnFileSystemLockException e)
            {
                // A file-system lock conflict is reported as already locked, with the SharpSvn
                // error kept as the inner exception.
                throw new VcsFileLockedException(Messages.FileAlreadyLocked, e);
            }
        }

        /// <summary>
        /// Gets the paths for lock
        /// </summary>
        /// <returns>The paths for lock</returns>
        protected abstract ICollection<string> GetPathsForLock();
    }
}
