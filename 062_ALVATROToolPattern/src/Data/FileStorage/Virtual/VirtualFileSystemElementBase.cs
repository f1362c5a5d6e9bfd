using System;
using System.IO;
using System.Linq;
using ALVATRO.ToolPattern.Data.FileStorage;
using ALVATRO.ToolPattern.Data.FileStorage.Exceptions;
using ALVATRO.ToolPattern.Data.FileStorage.Virtual.Mapping;

namespace ALVATRO.ToolPattern.Data.FileStorage.Virtual
{
    /// <summary>
    /// Base class for virtual file system elements.
    /// </summary>
    public abstract class VirtualFileSystemElementBase : IFileSystemElement
    {
        private readonly IFileSystemElementMapping mapping;
        private readonly IVirtualFileSystem virtualFileSystem;

        /// <summary>
        /// Initializes a new instance of VirtualFileSystemElementBase class.
        /// </summary>
        /// <param name="mapping">
        /// The mapping to the element.
        /// </param>
        /// <param name="virtualFileSystem">
        /// The virtual file system.
        /// </param>
        protected VirtualFileSystemElementBase (IFileSystemElementMapping mapping, IVirtualFileSystem virtualFileSystem)
        {
            Requires.NotNull(mapping, "mapping");
            Requires.NotNull(virtualFileSystem, "virtualFileSystem");

            this.mapping = mapping;
            this.virtualFileSystem = virtualFileSystem;
        }

        /// <summary>
        /// Gets the creation time.
        /// </summary>
        /// <returns>
        /// The creation time.
        /// </returns>
        public abstract DateTime CreationTime { get; }

        /// <summary>
        /// Gets the time of the last write access to the file or directory.
        /// </summary>
        /// <returns>
        /// The time of the last write access.
        /// </returns>
        public abstract DateTime LastWriteTime { get; }

        /// <summary>
        /// Gets the last access time of the last access.
        /// </summary>
        /// <returns>
        /// The last access time.
        /// </returns>
        public abstract DateTime LastAccessTime { get; }

        /// <summary>
        /// Gets the virtual file system.
        /// </summary>
        protected IVirtualFileSystem VirtualFileSystem
        {
            get { return this.virtualFileSystem; }
        }

        /// <summary>
        /// Deletes this element.
        /// </summary>
        public abstract void Delete();

        /// <summary>
        /// Renames the element.
        /// </summary>
        /// <param name="newName">
        /// The new name.
        /// </param>
        public abstract void Rename(string newName);

        /// <summary>
        /// Accepts the specified visitor.
        /// </summary>
        /// <param name="visitor">
        /// The visitor.
        /// </param>
        public abstract void Accept(IFileSystemVisitor visitor);

        /// <summary>
        /// Gets the directory to which this element belongs.
        /// </summary>
        /// <returns>
        /// The parent.
        /// </returns>
        /// <exception cref="DirectoryNotFoundException">
        /// If this element is the root element and therefore, has no parent
        /// </exception>
        public virtual IDirectory Parent
        {
            get
            {
                // Only the root has no parent mapping, so the root throws instead of returning
                // null.
                var mapping = this.mapping.Parent;
                if (mapping == null)
                {
                    throw new DirectoryNotFoundException(Messages.ParentNotAvailable);
                }

                // A new wrapper is created on each access, so two reads of Parent are not the same
                // instance.
                return new VirtualDirectory(mapping, this.virtualFileSystem);
            }
        }

        /// <summary>
        /// Gets a value indicating whether this element is hidden.
        /// </summary>
        /// <returns>
        /// True if this element is hidden, otherwise false.
        /// </returns>
        public virtual bool IsHidden
        {
            get { return false; }
        }

        /// <summary>
        /// Gets the file system.
        /// </summary>
        /// <returns>
        /// The file system.
        /// </returns>
        public IFileSystem FileSystem
        {
            get
            {
                return this.virtualFileSystem;
            }
        }

        /// <summary>
        /// Gets the full path.
        /// </summary>
        /// <returns>
        /// The path.
        /// </returns>
        public virtual string Path
        {
            get
            {
                return this.mapping.Path;
            }
        }

        /// <summary>
        /// Gets the name.
        /// </summary>
        /// <returns>
        /// The name.
        /// </returns>
        public virtual string Name
        {
            get
            {
                return this.mapping.Name;
            }
        }

        /// <summary>
        /// Determines whether this element exists.
        /// </summary>
        public virtual bool Exists
        {
            get
            {
                // An element counts as existing while its mapping is attached. No disk check is
                // made.
                return this.mapping.IsAttached;
            }
        }

        /// <summary>
        /// Moves the current directory with all its children to the given directory. The target
        /// directory needs to be within the same <see cref="IFileSystem" />.
        /// </summary>
        /// <param name="directory">The directory to which the element should be moved.</param>
        ///<exception cref="IOException">
        /// If <see cref="IFileSystem"/> of the target directory is different to
        /// the current <see cref="IFileSystem"/> or a conflict would occur after moving
        /// this instance e.g. the target directory already has a directory with the same name.
        /// </exception>
        public void MoveTo(IDirectory directory)
        {
            Requires.NotNull(directory, "directory");
            // Only virtual directories are accepted, because the move is done by reparenting the
            // mapping.
            Requires.OfType<VirtualDirectory>(directory, "directory");

            var targetDirectory = (VirtualDirectory) directory;
            try
            {
                // Setting Parent performs the move. A name clash in the target is reported as an
                // IOException.
                this.mapping.Parent = targetDirectory.Mapping;
            }
            catch(MappingExistsException e)
            {
                throw new IOException(Messages.FileOrDirAlreadyExists, e);
            }
        }

        /// <summary>
        /// Tests if the given file system operation is supported on current element.
        /// </summary>
        /// <typeparam name="T">The file system operation.</typeparam>
        /// <returns>
        /// True, if the given file system operation is supportes; otherwise false.
        /// </returns>
        public bool IsSupporting<T>() where T : class, IFileSystemOperation
        {
            return this.FileSystem.OperationsProvider.HasOperation<T>(this);
        }

        /// <summary>
        /// Gets the operation.
        /// </summary>
        /// <typeparam name="T">The file system operation.</typeparam>
        /// <returns>
        /// Returns the given file system operation, if supported; Returns null otherwise.
        /// </returns>
        public T GetOperation<T>() where T : class, IFileSystemOperation
        {
            return this.FileSystem.OperationsProvider.GetOperation<T>(this);
        }

        /// <summary>
        /// Gets the mapping physical full path.
        /// </summary>
        public string GetMappingPhysicalFullPath()
        {
            // Plain concatenation, so the mapping physical path must begin with a separator. For
            // example "C:\vfs" + "\ab\cd.map.xml" gives "C:\vfs\ab\cd.map.xml".
            return string.Format("{0}{1}", FileSystem.Path, this.mapping.MappingPhysicalPath);
        }
    }
}
