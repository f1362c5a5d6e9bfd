/*
 * Presents a directory of the virtual file system whose only state is an IDirectoryMapping. Each
 * read of SubDirectories or Files builds fresh VirtualDirectory and VirtualFile wrappers around
 * the child mappings, so two wrappers are never the same object, and identity checks such as
 * IsRoot and Contains compare mappings by reference. Creating children adds mappings through the
 * concrete DirectoryMapping. Deleting removes the files, then the subdirectories, and only then
 * this directory's own mapping from its parent. Copying and visiting recurse only through
 * IDirectory and IFile, so a copy can target a directory of any file system.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ALVATRO.ToolPattern.Data.FileStorage.Exceptions;
using ALVATRO.ToolPattern.Data.FileStorage.Virtual.Mapping;

namespace ALVATRO.ToolPattern.Data.FileStorage.Virtual
{
    /// <summary>
    /// A directory of a virtual file system; it exists only as a mapping.
    /// </summary>
    public class VirtualDirectory : VirtualFileSystemElementBase, IDirectory
    {
        /// <summary>
        /// Passed to the base class as well; kept here typed as a directory mapping so the child
        /// collections can be reached.
        /// </summary>
        private readonly IDirectoryMapping mapping;

        /// <summary>
        /// Initializes a new instance of the <see cref="VirtualDirectory"/> class.
        /// </summary>
        /// <param name="mapping">The mapping of the directory.</param>
        /// <param name="virtualFileSystem">The virtual file system.</param>
        public VirtualDirectory(IDirectoryMapping mapping, IVirtualFileSystem virtualFileSystem)
            : base(mapping, virtualFileSystem)
        {
            this.mapping = mapping;
        }

        /// <summary>
        /// Gets the mapping of the directory.
        /// </summary>
        public IDirectoryMapping Mapping
        {
            get { return this.mapping; }
        }

        public bool IsRoot
        {
            // Reference equality: a different mapping object with the same name or path is not the
            // root.
            get { return ReferenceEquals(this.mapping, this.VirtualFileSystem.Mapping.RootMapping); }
        }

        public IEnumerable<IDirectory> SubDirectories
        {
            get
            {
                // ToList builds every wrapper before FilterEach sees them. A new set is made on
                // each read of the property.
                var subDirectories = this.mapping.SubDirectoryMappings
                    .Select(x => new VirtualDirectory(x, this.VirtualFileSystem)).ToList();
                return this.FileSystem.FilterEach<IDirectory>(subDirectories);
            }
        }

        public IEnumerable<IFile> Files
        {
            get
            {
                var files = this.mapping.FileMappings
                    .Select(x => new VirtualFile(x, this.VirtualFileSystem)).ToList();
                return this.FileSystem.FilterEach<IFile>(files);
            }
        }

        // A virtual directory has no folder of its own; its times are those of its mapping file.
        public override DateTime CreationTime
        {
            get { return File.GetCreationTime(this.GetMappingPhysicalFullPath()); }
        }

        public override DateTime LastWriteTime
        {
            get { return File.GetLastWriteTime(this.GetMappingPhysicalFullPath()); }
        }

        public override DateTime LastAccessTime
        {
            get { return File.GetLastAccessTime(this.GetMappingPhysicalFullPath()); }
        }

        /// <summary>
        /// Creates a subdirectory; as for a local directory, an existing one of that name is
        /// returned.
        /// </summary>
        public IDirectory CreateSubDirectory(string directoryName)
        {
            Requires.NotNullOrEmpty(directoryName, "directoryName");

            // Lookup works on any IDirectoryMapping; only adding a child needs the concrete
            // DirectoryMapping.
            var existing = this.mapping.GetMappingForSubDirectory(directoryName);
            if (existing != null)
            {
                return new VirtualDirectory(existing, this.VirtualFileSystem);
            }

            // GetDirectoryMapping checks with Requires.OfType that the mapping is a
            // DirectoryMapping before casting, because only that class offers AddSubDirectory.
            return new VirtualDirectory(this.GetDirectoryMapping().AddSubDirectory(directoryName), this.VirtualFileSystem);
        }

        /// <summary>
        /// Creates a file; as for a local directory, an existing one of that name is returned.
        /// </summary>
        public IFile CreateFile(string fileName)
        {
            Requires.NotNullOrEmpty(fileName, "fileName");

            var existing = this.mapping.GetMappingForFile(fileName);
            if (existing != null)
            {
                return new VirtualFile(existing, this.VirtualFileSystem);
            }

            // The new mapping is added before any physical file exists.
            var file = new VirtualFile(this.GetDirectoryMapping().AddFile(fileName), this.VirtualFileSystem);
            // The content file is created empty, as a local file is.
            file.OpenWrite().Dispose();
            // OpenWrite creates the physical folder and an empty content file. The stream is
            // disposed at once so the file is not held open.
            return file;
        }

        public override void Delete()
        {
            this.Delete(false);
        }

        public void Delete(bool recursive)
        {
            // Checked before emptiness, so deleting the root fails with NotSupportedException even
            // when it is empty or recursive is false.
            if (this.IsRoot)
            {
                throw new NotSupportedException(Messages.RootCanNotBeRemoved);
            }

            // As for a local directory, a directory with content is deleted only recursively.
            if (!recursive && (this.mapping.HasChilds || this.mapping.FileMappings.Count > 0))
            {
                throw new IOException(string.Format(Messages.DirectoryNotEmpty, this.Path));
            }

            // ToList takes a copy because each VirtualFile.Delete removes its mapping from
            // FileMappings while the loop runs.
            foreach (var file in this.mapping.FileMappings.ToList())
            {
                new VirtualFile(file, this.VirtualFileSystem).Delete();
            }

            foreach (var directory in this.mapping.SubDirectoryMappings.ToList())
            {
                // Passes true because a subdirectory may hold content of its own.
                new VirtualDirectory(directory, this.VirtualFileSystem).Delete(true);
            }

            // The own mapping goes last, after all children are gone.
            this.mapping.Parent.Delete(this.mapping);
        }

        public IDirectory CopyTo(IDirectory destinationDirectory)
        {
            Requires.NotNull(destinationDirectory, "destinationDirectory");

            // Copying into itself or below itself would never end.
            var target = destinationDirectory as VirtualDirectory;
            // Only a VirtualDirectory whose FileSystem is the same object is checked. Contains
            // walks up from the target, for example from \a\b to \a, and finds this mapping when
            // copying \a into \a\b.
            if (target != null && ReferenceEquals(target.FileSystem, this.FileSystem) && this.Contains(target.Mapping))
            {
                throw new InvalidOperationException(string.Format(Messages.DestinationDirIsSubDir, target.Path, this.Path));
            }

            // Checked before anything is created. Without it, CreateSubDirectory would return the
            // existing directory and the copy would merge into it. Names are compared ignoring
            // case.
            if (destinationDirectory.SubDirectories.Any(x => string.Equals(x.Name, this.Name, StringComparison.OrdinalIgnoreCase)))
            {
                throw new IOException(string.Format(Messages.DestinationDirExists, this.Name));
            }

            // Each file and subdirectory is copied into the new directory, and every nested CopyTo
            // repeats both checks.
            var createdDirectory = destinationDirectory.CreateSubDirectory(this.Name);
            foreach (var file in this.Files)
            {
                file.CopyTo(createdDirectory);
            }

            foreach (var directory in this.SubDirectories)
            {
                directory.CopyTo(createdDirectory);
            }

            return createdDirectory;
        }

        public override void Rename(string newName)
        {
            Requires.NotNullOrEmpty(newName, "newName");
            if (this.IsRoot)
            {
                throw new NotSupportedException(string.Format(Messages.PhysicalRootRenameNotSupported, this.Path));
            }

            try
            {
                // The mapping raises MappingExistsException on a name clash. It is rethrown as
                // IOException, the type callers get for local directories.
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

            // Pre-order walk: the directory itself is visited first, then its files, then each
            // subdirectory recursively.
            visitor.Visit(this);
            foreach (var file in this.Files)
            {
                file.Accept(visitor);
            }

            foreach (var directory in this.SubDirectories)
            {
                directory.Accept(visitor);
            }
        }

        private DirectoryMapping GetDirectoryMapping()
        {
            Requires.OfType<DirectoryMapping>(this.mapping, "mapping");
            return (DirectoryMapping)this.mapping;
        }

        private bool Contains(IDirectoryMapping other)
        {
            // Starts at other itself, so a mapping counts as containing itself. The loop stops at
            // the mapping whose Parent is null.
            for (var current = other; current != null; current = current.Parent)
            {
                if (ReferenceEquals(current, this.mapping))
                {
                    return true;
                }
            }

            return false;
        }
    }
}
