#region NameSpaces

using System.Collections.Generic;
using ALVATRO.ToolPattern.Common.Threading;
using ALVATRO.ToolPattern.Data.FileStorage;
using ALVATRO.ToolPattern.Data.FileStorage.Virtual;

#endregion

namespace ALVATRO.Framework.Data.FileStorage.Virtual
{
    ///<summary>
    /// Svn Delete Operation Implementation See : <see cref="SvnDeleteOperationBase{TVirtualFileSystemElement}"/> for details
    ///</summary>
    public class SvnDeleteOperation : SvnDeleteOperationBase<VirtualFileSystemElementBase>
    {
        /// <summary>
        /// Initialize a <see cref="SvnDeleteOperation"/> object with a directory and autocommit operation parameters
        /// </summary>
        /// <param name="element">The local file system element</param>
        /// <param name="autoCommit">Automatic commit after decoration if true : No commit , else : commit</param>
        public SvnDeleteOperation(VirtualFileSystemElementBase element, bool autoCommit)
            : base(element)
        {
            AutoCommit = autoCommit;
        }

        /// <summary>
        /// Initialize a <see cref="SvnDeleteOperation"/> object with a directory and an autocommit operation by default
        /// </summary>
        /// <param name="element">The local file system element</param>
        public SvnDeleteOperation(VirtualFileSystemElementBase element)
            : this(element, true)
        {
        }

        public override void Execute()
        {
            // The element is deleted only after the base operation has run, because the path
            // collection walks its files and subdirectories, which must still exist then.
            base.Execute();
            IDirectory dir = Element as IDirectory;

            if (dir != null)
                dir.Delete(true);
            else
                Element.Delete();
        }

        /// <summary>
        /// Get paths to delete. The virtual element has not to be deleted.
        /// 
        /// </summary>
        /// <returns>Paths to delete</returns>
        protected override ICollection<string> GetPathsToDelete()
        {
            // A list, so a path reached twice stays twice.
            var pathsToDelete = new List<string> {Element.GetMappingPhysicalFullPath()};

            var virtualFile = Element as VirtualFile;

            if (virtualFile != null)
            {
                pathsToDelete.Add(virtualFile.GetPhysicalFullPath());
            }

            AddChildsIfRequired(Element, pathsToDelete);
            return pathsToDelete;
        }

        /// <summary>
        /// Pre-order walk: a folder's files first, then each subfolder's mapping path followed by
        /// its own contents.
        /// </summary>
        private static void AddChildsIfRequired(VirtualFileSystemElementBase virtualFileSystemElement, List<string> pathsToDelete)
        {
            var directory = virtualFileSystemElement as IDirectory;
            if (directory != null)
            {
                foreach (VirtualFile virtualFile in directory.Files)
                {
                    // Each file gives both its mapping path and its physical path, as a file
                    // passed at the top does.
                    pathsToDelete.Add(virtualFile.GetMappingPhysicalFullPath());
                    pathsToDelete.Add(virtualFile.GetPhysicalFullPath());
                }

                foreach (var d in directory.SubDirectories)
                {
                    // Every subdirectory must be a VirtualDirectory; any other type throws
                    // InvalidCastException.
                    var virtualDirectory = (VirtualDirectory)d;
                    // A folder adds only its mapping path.
                    pathsToDelete.Add(virtualDirectory.GetMappingPhysicalFullPath());
                    AddChildsIfRequired(virtualDirectory, pathsToDelete);
                }
            }
        }
    }
}
