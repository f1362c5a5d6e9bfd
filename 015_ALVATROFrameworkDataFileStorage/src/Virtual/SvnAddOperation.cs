#region NameSpaces

using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using SharpSvn;
using ALVATRO.ToolPattern.Common.Threading;
using ALVATRO.ToolPattern.Data.FileStorage.Virtual;

#endregion

namespace ALVATRO.Framework.Data.FileStorage.Virtual
{
    ///<summary>
    /// Svn Add Operation Implementation See : <see cref="SvnAddOperationBase{TVirtualFileSystemElement}"/> for details
    ///</summary>
    public class SvnAddOperation : SvnAddOperationBase<VirtualFileSystemElementBase>
    {
        /// <summary>
        /// Empty depth covers only each listed path and not its contents, so unversioned parent
        /// folders are collected one by one below.
        /// </summary>
        protected override SvnDepth OperationDepth
        {
            get { return SvnDepth.Empty; }
        }

        /// <summary>
        /// Initialize a <see cref="SvnAddOperation"/> object with a directory and autocommit operation parameters
        /// </summary>
        /// <param name="element">The virtual directory</param>
        /// <param name="autoCommit">Automatic commit after decoration if true : No commit , else : commit</param>
        public SvnAddOperation(VirtualFileSystemElementBase element, bool autoCommit)
            : base(element)
        {
            AutoCommit = autoCommit;
        }

        /// <summary>
        /// Initialize a <see cref="SvnAddOperation"/> object with a directory and an autocommit operation by default
        /// <see cref="IAtomicOperation.AutoCommit"/> is true by default.
        /// </summary>
        /// <param name="element">The virtual directory</param>
        public SvnAddOperation(VirtualFileSystemElementBase element) : this(element, true)
        {
        }

        /// <summary>
        /// Get paths to add and parent if not yet exists. The virtual element and the physical element must be exists.
        /// 
        /// </summary>
        /// <returns>Paths to add and parent if not yet exists</returns>
        protected override ICollection<string> GetPathsToAdd()
        {
            // A set, so a path reached twice is listed only once.
            var collectionToAdd = new HashSet<string> {Element.GetMappingPhysicalFullPath()};

            var virtualFile = Element as VirtualFile;

            if (virtualFile != null)
            {
                // A file has a physical path of its own besides its mapping path, and both are
                // added.
                collectionToAdd.Add(virtualFile.GetPhysicalFullPath());
            }
            // One client serves every status query up the parent chain and is disposed once the
            // walk ends.
            using (var client = new SvnClient())
            {
                AddParrentIfRequired(Element, collectionToAdd, client);
            }
            return collectionToAdd;
        }

        private static void AddParrentIfRequired(VirtualFileSystemElementBase element, ICollection<string> paths,
                                                 SvnClient svnClient)
        {
            // The walk stops at the root element, which has no parent.
            if (element.Parent == null) return;
            var elementCasted = (VirtualFileSystemElementBase) (object) element.Parent;
            Collection<SvnStatusEventArgs> statusCollection;
            string mappingPhysicalFullPath = elementCasted.GetMappingPhysicalFullPath();

            svnClient.GetStatus(mappingPhysicalFullPath, new SvnStatusArgs {Depth = SvnDepth.Empty}, out statusCollection);
            // A parent is added only while it is still unversioned; the first versioned parent
            // ends the climb, so folders above it are never queried.
            if (statusCollection.FirstOrDefault(x => x.LocalContentStatus == SvnStatus.NotVersioned) != null)
            {
                paths.Add(mappingPhysicalFullPath);

                AddParrentIfRequired(elementCasted, paths, svnClient);
            }
        }
    }
}
