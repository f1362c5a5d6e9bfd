using System;
using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.Data.FileStorage;
using ALVATRO.ToolPattern.Data.FileStorage.Local;

namespace ALVATRO.Framework.Data.FileStorage.Local
{
    /// <summary>
    /// VCS operations provider for Svn.
    /// </summary>
    public class SvnOperationsProvider : SvnOperationsProviderBase
    {
        /// <summary>
        /// Gets an instance for the operation of the specified type.
        /// </summary>
        /// <typeparam name="T">The interface type of the operation to get an instance for. </typeparam>
        /// <param name="element">The file system element for which to get the operation instance.</param>
        /// <returns>
        /// An instance of the interface type <typeparamref name="T" /> of the operation.
        /// </returns>
        public override T GetOperation<T>(IFileSystemElement element)
        {
            // Each branch checks HasOperation first, so the casts below rely on the type checks
            // made there.
            Requires.NotNull(element, "element");
            if (this.HasOperation<T>(element))
            {
                if (IsInitOperation<T>())
                {
                    // Init, amend, delete-repository and cleanup work on the whole file system, so
                    // they receive element.FileSystem instead of the element.
                    return new SvnInitOperation(element.FileSystem) as T;
                }

                if (IsAddOperation<T>())
                {
                    return new SvnAddOperation((LocalFileSystemElementBase)element) as T;
                }

                if (IsCheckinOperation<T>())
                {
                    return new SvnCheckinOperation((LocalFileSystemElementBase)element) as T;
                }

                if (IsCheckoutOperation<T>())
                {
                    // Checkout, lock, unlock and revert are cast to LocalFile, which matches the
                    // LocalFile-only rule in HasOperation.
                    return new SvnCheckoutOperation((LocalFile)element) as T;
                }

                if (IsDeleteOperation<T>())
                {
                    return new SvnDeleteOperation((LocalFileSystemElementBase)element) as T;
                }

                if (IsLockOperation<T>())
                {
                    return new SvnLockOperation((LocalFile)element) as T;
                }

                if (IsUpdateOperation<T>())
                {
                    return new SvnUpdateOperation((LocalFileSystemElementBase)element) as T;
                }

                if (IsUnlockOperation<T>())
                {
                    return new SvnUnlockOperation((LocalFile)element) as T;
                }

                if (IsLogOperation<T>())
                {
                    return new SvnLogOperation((LocalFileSystemElementBase)element) as T;
                }

                if (IsAmendOperation<T>())
                {
                    return new SvnAmendRevisionOperation(element.FileSystem) as T;
                }

                if (IsRevertOperation<T>())
                {
                    return new SvnRevertOperation((LocalFile)element) as T;
                }

                if (IsStatusOperation<T>())
                {
                    return new SvnStatusOperation((LocalFileSystemElementBase)element) as T;
                }

                if (IsDeleteRepositoryOperation<T>())
                {
                    return new SvnDeleteRepositoryOperation(element.FileSystem) as T;
                }

                if (IsExportOperation<T>())
                {
                    return new SvnExportOperation((LocalFileSystemElementBase)element) as T;
                }

                if (IsMoveOperation<T>())
                {
                    return new SvnMoveOperation((LocalFileSystemElementBase)element) as T;
                }

                if (IsCleanupOperation<T>())
                {
                    return new SvnCleanupOperation(element.FileSystem) as T;
                }
            }

            // This is reached when HasOperation is false, and also when T is a recognised type
            // that no branch creates.
            throw new NotSupportedException(string.Format(Messages.OperationNotSupported, typeof(T).Name, element));
        }

        /// <summary>
        /// Determines whether the provider has an operation of the specified type for the specified file system element.
        /// </summary>
        /// <typeparam name="T">The type of operation to check for.</typeparam>
        /// <param name="forFileSystemElement">The file system element on which to perform the operation.</param>
        /// <returns>
        ///     <c>true</c> if an operation of type <typeparamref name="T"/> is supported for the specified file system element.
        /// </returns>
        public override bool HasOperation<T>(IFileSystemElement forFileSystemElement)
        {
            // The order of checks matters: each operation type returns at its first matching
            // branch.
            Requires.NotNull(forFileSystemElement, "forFileSystemElement");
            
            if (IsInitOperation<T>())
            {
                // Init and cleanup are only offered on the root. Add, delete and move are only
                // offered on anything except the root.
                return IsRoot(forFileSystemElement);
            }

            if (IsAddOperation<T>() || IsDeleteOperation<T>() || IsMoveOperation<T>())
            {
                return !IsRoot(forFileSystemElement);
            }

            if (IsUpdateOperation<T>() || IsLogOperation<T>() || IsStatusOperation<T>())
            {
                return forFileSystemElement is LocalFileSystemElementBase;
            }

            if (IsLockOperation<T>() || IsCheckoutOperation<T>() || IsUnlockOperation<T>() || IsRevertOperation<T>())
            {
                return forFileSystemElement is LocalFile;
            }

            if (IsAmendOperation<T>() || IsDeleteRepositoryOperation<T>() || IsExportOperation<T>())
            {
                return true;
            }

            if (IsCheckinOperation<T>())
            {
                // Because LocalFile is checked together with LocalFileSystemElementBase, check-in
                // is allowed for any local element and also for the root.
                return forFileSystemElement is LocalFile || forFileSystemElement is LocalFileSystemElementBase ||
                    IsRoot(forFileSystemElement);
            }

            // Any unrecognised T ends here as false.
            return IsCleanupOperation<T>() && IsRoot(forFileSystemElement);
        }
    }
}
