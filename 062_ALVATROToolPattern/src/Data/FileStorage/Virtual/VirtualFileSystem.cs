using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ALVATRO.ToolPattern.Data.FileStorage;

namespace ALVATRO.ToolPattern.Data.FileStorage.Virtual
{
    /// <summary>
    /// A virtual file system allowes several independend file system structures to be stored inside
    /// a single physical file
    /// </summary>
    public class VirtualFileSystem : FileSystemBase, IVirtualFileSystem
    {
        private readonly IFileSystemMappingFactory _mappingFactory = null;

        /// <summary>
        /// Gets the Root Directory.
        /// </summary>
        public override IDirectory Root
        {
            get
            {
                // Mapping stays null until the base reports the storage initialized, so the root
                // cannot be built before that.
                EnsureIsInitialized();

                // Each read builds a new VirtualDirectory over the root mapping rather than
                // returning a cached one.
                return new VirtualDirectory(this.Mapping.RootMapping, this);
            }
        }

        /// <summary>
        /// Gets the mapping used to describe the tree structure for this virtual file system
        /// </summary>
        public IFileSystemMapping Mapping { get; private set; }
        
        /// <summary>
        /// Instantiates a new VirtualFileSystem using the specified mapping factory
        /// </summary>
        /// <param name="path">The underlying filesystem path</param>
        /// <param name="operationsProvider">Operation provider for this filesystem instance</param>
        /// <param name="mappingFactory">The mapping factory to use</param>
        /// <exception cref="System.ArgumentNullException">mappingFactory is null</exception>
        public VirtualFileSystem(string path, IOperationsProvider operationsProvider, IFileSystemMappingFactory mappingFactory)
            : base(path, operationsProvider)
        {
            Requires.NotNull(mappingFactory, "mappingFactory");

            _mappingFactory = mappingFactory;

            // When the storage is not yet initialized, Mapping stays null here and is created
            // later by Initialize.
            if (IsInitilized)
            {
                this.Mapping = mappingFactory.CreateMappingFor(this);
            }
        }

        /// <summary>
        /// This event is raised when the item is disposed
        /// </summary>
        public event EventHandler Diposed;

        /// <summary>
        /// Marks every file in the tree as deleted, writes that through Persist and only then drops
        /// the mapping; Drop must come last because Persist goes through the mapping.
        /// </summary>
        public override void Remove()
        {
            //mark the items in the provided directory as deleted
            VirtualDirectory dirToRemove = (VirtualDirectory)Root;
            // The files are collected into a separate list first, so the tree is not changed while
            // it is being walked.
            List<VirtualFile> fileList = null;
            //get child file recursively
            fileList = GetFiles(dirToRemove);
            //mark as deleted
            if (fileList != null)
            {
                foreach (VirtualFile file in fileList)
                {
                    file.Delete();
                }
            }
            //persist changes in filesystem so objects are removed
            this.Persist();
            //drop mapping
            this.Mapping.Drop();
        }

        /// <summary>
        /// Initializes the VirtualFileSystem. After this call the mapping is ensured to
        /// be not null.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();

            // Runs after base.Initialize so the factory sees initialized storage; the mapping is
            // recreated on every call.
            this.Mapping = _mappingFactory.CreateMappingFor(this);
        }

        public override void Persist()
        {
            this.Mapping.Persist();
        }

        public override IDirectory ResolveDirectoryByPath(string path)
        {
            return ResolveByPath<IDirectory>(path, x => x.SubDirectories);
        }

        public override IFile ResolveFileByPath(string path)
        {
            return ResolveByPath<IFile>(path, x => x.Files);
        }

        /// <summary>
        /// Disconnects the VirtualFileSystem instance from the underlying virtual file system,
        /// disposes the mapping and raises the Diposed event.
        /// This call does not persist changed data prior to dispose
        /// </summary>
        /// <param name="disposing">True if the method is called from the Dispose() function, false is called from finalizer!</param>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            // Mapping may be null if the system was never initialized or was already disposed;
            // clearing it makes a repeated call skip this block.
            if (this.Mapping != null)
            {
                this.Mapping.Dispose();
                this.Mapping = null;
            }

            // Raised on every call, including repeated ones; the provider uses it to drop its
            // cached instance.
            Event.Raise(Diposed, this);
        }

        /// <summary>
        /// Resolves a file or directory by path.
        /// </summary>
        /// <param name="path">The path</param>
        /// <param name="resolveEnumerable">An expression to resolve the enumerable which contains the resolved element</param>
        /// <returns>The resolved item or null in none was found</returns>
        private T ResolveByPath<T>(string path, Func<IDirectory, IEnumerable<T>> resolveEnumerable)
            where T : class, IFileSystemElement
        {
            Requires.NotNullOrEmpty(path, "path");

            // Whitespace is trimmed before the rooted check, so " \a" is accepted.
            path = path.Trim();

            if (!path.StartsWith("\\"))
            {
                throw new ArgumentException(Messages.RootedPathRequired);
            }

            // All leading backslashes are removed, so "\\a" resolves like "\a" and a path of only
            // backslashes resolves to the root.
            var pathWithoutRelativeDots = path.TrimStart(@"\".ToCharArray());

            if (string.IsNullOrEmpty(pathWithoutRelativeDots))
            {
                // For a file lookup the cast gives null unless the root is also a T.
                return this.Root as T;
            }

            // A trailing separator leaves an empty last token, so "\a\" looks for an element with
            // an empty name.
            var pathTokens = pathWithoutRelativeDots.Split(System.IO.Path.DirectorySeparatorChar);
            var currentDirectory = this.Root;

            for (int i = 0; i < pathTokens.Length; i++)
            {
                var elementName = pathTokens[i];

                // Only the last token is searched in the requested collection; every earlier token
                // must name a subdirectory.
                if (i == pathTokens.Length - 1)
                {
                    // Names are compared ordinal and case-insensitively; SingleOrDefault throws if
                    // two entries differ only in case.
                    return resolveEnumerable(currentDirectory).SingleOrDefault(x => x.Name.Equals(elementName,
                                                                                                  StringComparison.
                                                                                                      OrdinalIgnoreCase));
                }

                currentDirectory =
                    currentDirectory.SubDirectories.SingleOrDefault(x => x.Name.Equals(elementName,
                                                                                       StringComparison.
                                                                                           OrdinalIgnoreCase));

                // A missing intermediate directory ends the lookup with null instead of an
                // exception.
                if (currentDirectory == null)
                {
                    return null; 
                }
            }

            return null;
        }


        /// <summary>
        /// Collects files depth first, a directory's own files before those of its subdirectories;
        /// never returns null, an empty tree gives an empty list.
        /// </summary>
        private List<VirtualFile> GetFiles(VirtualDirectory virtualDir)
        {
            List<VirtualFile> vFileList = new List<VirtualFile>();
            //Now get all files of parent dir
            foreach (VirtualFile childVirtualFile in virtualDir.Files)
            {
                vFileList.Add(childVirtualFile);
            }
            //get all files of child dirs    
            if (virtualDir.SubDirectories.Count() > 0)
            {
                foreach (VirtualDirectory childDir in virtualDir.SubDirectories)
                {
                    List<VirtualFile> subVirtualFileList = GetFiles(childDir);
                    foreach (VirtualFile vFile in subVirtualFileList)
                    {
                        vFileList.Add(vFile);
                    }
                }
            }
            return vFileList;
        }
    }
}
