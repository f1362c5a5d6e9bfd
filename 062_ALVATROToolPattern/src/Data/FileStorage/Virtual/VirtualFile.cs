using System;
using System.IO;
using ALVATRO.ToolPattern.Data.FileStorage.Exceptions;

namespace ALVATRO.ToolPattern.Data.FileStorage.Virtual
{
    /// <summary>
    /// A file of a virtual file system: its name and place come from its mapping, its content is
    /// the physical file the mapping points to.
    /// </summary>
    public class VirtualFile : VirtualFileSystemElementBase, IFile
    {
        private readonly IFileMapping mapping;

        /// <summary>
        /// Initializes a new instance of the <see cref="VirtualFile"/> class.
        /// </summary>
        /// <param name="mapping">The mapping of the file.</param>
        /// <param name="virtualFileSystem">The virtual file system.</param>
        public VirtualFile(IFileMapping mapping, IVirtualFileSystem virtualFileSystem)
            : base(mapping, virtualFileSystem)
        {
            this.mapping = mapping;
        }

        /// <summary>
        /// Gets the mapping of the file.
        /// </summary>
        public IFileMapping Mapping
        {
            get { return this.mapping; }
        }

        public string Extension
        {
            get { return System.IO.Path.GetExtension(this.Name); }
        }

        public override DateTime CreationTime
        {
            get { return File.GetCreationTime(this.GetPhysicalFullPath()); }
        }

        public override DateTime LastWriteTime
        {
            get { return File.GetLastWriteTime(this.GetPhysicalFullPath()); }
        }

        public override DateTime LastAccessTime
        {
            get { return File.GetLastAccessTime(this.GetPhysicalFullPath()); }
        }

        /// <summary>
        /// Gets the absolute path of the physical file holding the content.
        /// </summary>
        public string GetPhysicalFullPath()
        {
            return this.mapping.AbsolutePhyscialPath;
        }

        public Stream OpenRead()
        {
            return File.OpenRead(this.GetPhysicalFullPath());
        }

        public Stream OpenWrite()
        {
            // As for a local file, writing starts from empty; the physical folder the convention
            // chose is created on first write.
            var physicalPath = this.GetPhysicalFullPath();
            var directory = System.IO.Path.GetDirectoryName(physicalPath);
            if (!string.IsNullOrEmpty(directory))
            {
                Directory.CreateDirectory(directory);
            }

            return File.Create(physicalPath);
        }

        public IFile CopyTo(IDirectory directory)
        {
            Requires.NotNull(directory, "directory");

            var copy = directory.CreateFile(this.Name);
            using (var source = this.OpenRead())
            using (var target = copy.OpenWrite())
            {
                source.CopyTo(target);
            }

            return copy;
        }

        /// <summary>
        /// Deletes the content and takes the mapping out of its directory; the mapping file is
        /// deleted on the next persist.
        /// </summary>
        public override void Delete()
        {
            var parent = this.mapping.Parent;
            if (parent == null)
            {
                throw new FileNotFoundException(string.Format(Messages.LocalFileDoesNotExists, this.Path));
            }

            File.Delete(this.GetPhysicalFullPath());
            parent.Delete(this.mapping);
        }

        public override void Rename(string newName)
        {
            Requires.NotNullOrEmpty(newName, "newName");
            try
            {
                this.mapping.Name = newName;
            }
            catch (MappingExistsException e)
            {
                throw new IOException(Messages.FileOrDirAlreadyExists, e);
            }
        }

        public override void Accept(IFileSystemVisitor visitor)
        {
            Requires.NotNull(visitor, "visitor");
            visitor.Visit(this);
        }
    }
}
