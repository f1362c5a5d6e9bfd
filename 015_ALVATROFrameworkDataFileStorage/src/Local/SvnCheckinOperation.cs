using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using SharpSvn;
using ALVATRO.ToolPattern.Data.FileStorage;
using ALVATRO.ToolPattern.Data.FileStorage.Exceptions;
using ALVATRO.ToolPattern.Data.FileStorage.Local;

namespace ALVATRO.Framework.Data.FileStorage.Local
{
    /// <summary>
    /// Implementation of a svn check-in operation
    /// </summary>
    public class SvnCheckinOperation : SvnCheckinOperationBase<LocalFileSystemElementBase>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SvnCheckinOperation"/> class.
        /// </summary>
        /// <param name="element">The element.</param>
        public SvnCheckinOperation(LocalFileSystemElementBase element)
            : base(element)
        {
        }

        /// <summary>
        /// Gets the status for specific file system element.
        /// </summary>
        /// <param name="svnClient">The svn client</param>
        /// <param name="checkedElement">The checked element.</param>
        /// <returns>
        /// The status.
        /// </returns>
        protected override Collection<SvnStatusEventArgs> GetStatusFor(SvnClient svnClient, LocalFileSystemElementBase checkedElement)
        {
            Collection<SvnStatusEventArgs> statuses;
            svnClient.GetStatus(checkedElement.GetPhysicalFullPath(), out statuses);
            return statuses;
        }

        /// <summary>
        /// Creates the list of changed local file system elements to be submitted in check-in.
        /// </summary>
        /// <returns>
        /// a list of changed file system elements
        /// </returns>
        protected override ICollection<LocalFileSystemElementBase> CreateChangeList()
        {
            // Only a directory combined with Recursive walks the tree. A file, or a non-recursive
            // directory, is committed as a single element.
            var changedElements = this.Element is IDirectory && this.Recursive ?
                this.GetRecursiveChangedElements() :
                this.GetChangedElement();
            return changedElements.ToList();
        }

        /// <summary>
        /// Gets a list of the file paths for the specified file system elements.
        /// </summary>
        /// <param name="elements">the file system elements.</param>
        /// <returns>
        /// A list of the file system elements paths
        /// </returns>
        protected override IList<string> GetPathsForChangeList(IEnumerable<LocalFileSystemElementBase> elements)
        {
            return elements.Select(x => x.GetPhysicalFullPath()).ToList();
        }

        /// <summary>
        /// Gets the changed element.
        /// </summary>
        /// <returns>a list containing the element (either a file or a directory).</returns>
        private ICollection<LocalFileSystemElementBase> GetChangedElement()
        {
            // The element is returned without checking its status. The commit itself then decides
            // whether anything has changed.
            return new HashSet<LocalFileSystemElementBase> { this.Element };
        }

        /// <summary>
        /// Gets the recursive changed elements.
        /// </summary>
        /// <returns>a list containing all the recursive changed elements. can be empty if there are no changed elements.
        /// an exception will be thrown in case no element is changed or versioned.</returns>
        /// <exception cref="VcsOperationException">Should be thrown in case no element below the
        /// specified directory is changed or versioned.</exception>
        private ICollection<LocalFileSystemElementBase> GetRecursiveChangedElements()
        {
            // Visit all directory elements, recursively, and retrieve the files which changed.
            using (var visitor = new SvnRecursiveCommitVisitor())
            {
                this.Element.Accept(visitor);
                var changedElements = new HashSet<LocalFileSystemElementBase>(visitor.FileElementsToCommit);
                // An empty result is allowed only if at least one versioned element was seen.
                // Nothing changed in a versioned tree is a valid no-op, but an entirely
                // unversioned tree is an error.
                if (changedElements.Count == 0 && !visitor.HasVisitedVersionedFiles)
                {
                    throw new VcsOperationException(Messages.EmptyChangeList);
                }

                return changedElements;
            }
        }

        /// <summary>
        /// This visitor owns its own SvnClient, which is why it is disposable and used in a using
        /// block.
        /// </summary>
        private class SvnRecursiveCommitVisitor : IFileSystemVisitor, IDisposable
        {
            private readonly HashSet<LocalFileSystemElementBase> _fileElementToCommit = new HashSet<LocalFileSystemElementBase>();
            private readonly SvnClient svnClient;

            public SvnRecursiveCommitVisitor()
            {
                this.svnClient = new SvnClient();
            }

            public IEnumerable<LocalFileSystemElementBase> FileElementsToCommit
            {
                get { return this._fileElementToCommit; }
            }

            public bool HasVisitedVersionedFiles
            {
                get; private set;
            }

            void IFileSystemVisitor.Visit(IFile file)
            {
                // Elements that are not local file-system elements are ignored silently.
                if (file is LocalFileSystemElementBase)
                {
                    AddToChangeListIfRequired(file as LocalFileSystemElementBase);
                }
            }

            void IFileSystemVisitor.Visit(IDirectory directory)
            {
                if (directory is LocalFileSystemElementBase)
                {
                    AddToChangeListIfRequired(directory as LocalFileSystemElementBase);
                }
            }

            public void Dispose()
            {
                if (this.svnClient != null)
                {
                    this.svnClient.Dispose();
                }
            }

            private void AddToChangeListIfRequired(LocalFileSystemElementBase element)
            {
                // Anything inside a .svn administrative folder is skipped, because querying the
                // status of working-copy metadata is meaningless.
                if (!IsInSvnInternalDir(element))
                {
                    var status = GetStatus(element);
                    if (IsReadyForCommit(status))
                    {
                        this._fileElementToCommit.Add(element);
                    }

                    if (!this.HasVisitedVersionedFiles && IsVersioned(status))
                    {
                        this.HasVisitedVersionedFiles = true;
                    }
                }
            }

            private SvnStatus GetStatus(LocalFileSystemElementBase element)
            {
                // SvnDepth.Empty reports only the element itself, not its children. ThrowOnError
                // is false, so an unversioned or missing path leaves the status as None instead of
                // throwing.
                var svnStatusArgs = new SvnStatusArgs
                {
                    Depth = SvnDepth.Empty,
                    ThrowOnError = false,
                    RetrieveAllEntries = true
                };
                // This keeps None if the callback never fires.
                var localContentStatus = SvnStatus.None;
                svnClient.Status(element.GetPhysicalFullPath(), svnStatusArgs, (s, e) => localContentStatus = e.LocalContentStatus);
                return localContentStatus;
            }

            /// <summary>
            /// Normal is left out here, so unchanged files are never committed, but it counts in
            /// IsVersioned.
            /// </summary>
            private bool IsReadyForCommit(SvnStatus fileSystemElementStatus)
            {
                return (fileSystemElementStatus == SvnStatus.Added ||
                        fileSystemElementStatus == SvnStatus.Modified ||
                        fileSystemElementStatus == SvnStatus.Replaced ||
                        fileSystemElementStatus == SvnStatus.Merged ||
                        fileSystemElementStatus == SvnStatus.Deleted);
            }

            private static bool IsInSvnInternalDir(LocalFileSystemElementBase fileElement)
            {
                var path = fileElement.GetPhysicalFullPath();
                // The path is matched both in the middle and at the end, so both the .svn folder
                // itself and its contents are caught.
                return path.Contains(@"\.svn\") || path.EndsWith(@"\.svn");
            }

            private bool IsVersioned(SvnStatus fileSystemElementStatus)
            {
                return
                    fileSystemElementStatus == SvnStatus.Added ||
                    fileSystemElementStatus == SvnStatus.Deleted ||
                    fileSystemElementStatus == SvnStatus.Merged ||
                    fileSystemElementStatus == SvnStatus.Replaced ||
                    fileSystemElementStatus == SvnStatus.Normal ||
                    fileSystemElementStatus == SvnStatus.Modified;
            }
        }
    }
}
