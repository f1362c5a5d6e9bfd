namespace ALVATRO.ToolPattern.Data.FileStorage.Virtual.Mapping
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Represents a mapping for a directory: holds the mappings of its subdirectories and files.
    /// Names are compared ignoring case, as the virtual file system resolves them.
    /// </summary>
    public abstract class DirectoryMapping : FileSystemElementMapping, IDirectoryMapping
    {
        private readonly List<IDirectoryMapping> subDirectoryMappings = new List<IDirectoryMapping>();
        private readonly List<IFileMapping> fileMappings = new List<IFileMapping>();

        /// <summary>
        /// Initializes the root directory mapping.
        /// </summary>
        /// <param name="fileSystemMapping">The file system mapping.</param>
        protected DirectoryMapping(IFileSystemMapping fileSystemMapping)
            : base(fileSystemMapping)
        {
        }

        /// <summary>
        /// Initializes a directory mapping.
        /// </summary>
        /// <param name="fileSystemMapping">The file system mapping.</param>
        /// <param name="name">The name of the directory.</param>
        /// <param name="parentMapping">The parent mapping; may be null and assigned later.</param>
        protected DirectoryMapping(IFileSystemMapping fileSystemMapping, string name, DirectoryMapping parentMapping)
            : base(fileSystemMapping, name)
        {
            this.Parent = parentMapping;
        }

        /// <summary>
        /// Indicates if the mapping has subdirectories.
        /// </summary>
        public bool HasChilds
        {
            get { return this.subDirectoryMappings.Count > 0; }
        }

        /// <summary>
        /// Returns the mappings of the subdirectories.
        /// </summary>
        public ICollection<IDirectoryMapping> SubDirectoryMappings
        {
            get { return this.subDirectoryMappings.AsReadOnly(); }
        }

        /// <summary>
        /// Returns the mappings of the files.
        /// </summary>
        public ICollection<IFileMapping> FileMappings
        {
            get { return this.fileMappings.AsReadOnly(); }
        }

        /// <summary>
        /// Returns the mapping of the named file, or null.
        /// </summary>
        public IFileMapping GetMappingForFile(string fileName)
        {
            return this.fileMappings.FirstOrDefault(x => IsNamed(x, fileName));
        }

        /// <summary>
        /// Returns the mapping of the named subdirectory, or null.
        /// </summary>
        public IDirectoryMapping GetMappingForSubDirectory(string subDirectoryName)
        {
            return this.subDirectoryMappings.FirstOrDefault(x => IsNamed(x, subDirectoryName));
        }

        /// <summary>
        /// Removes a subdirectory mapping, which detaches it (and its content) for deletion.
        /// </summary>
        public void Delete(IDirectoryMapping subDirectoryMapping)
        {
            Requires.NotNull(subDirectoryMapping, "subDirectoryMapping");
            if (this.subDirectoryMappings.Contains(subDirectoryMapping))
            {
                subDirectoryMapping.Parent = null;
            }
        }

        /// <summary>
        /// Removes a file mapping, which detaches it for deletion.
        /// </summary>
        public void Delete(IFileMapping fileMapping)
        {
            Requires.NotNull(fileMapping, "fileMapping");
            if (this.fileMappings.Contains(fileMapping))
            {
                fileMapping.Parent = null;
            }
        }

        /// <summary>
        /// Indicates if a subdirectory mapping of the given name exists.
        /// </summary>
        public bool HasMappingForSubDirectory(string dirName)
        {
            return this.GetMappingForSubDirectory(dirName) != null;
        }

        /// <summary>
        /// Indicates if a file mapping of the given name exists.
        /// </summary>
        public bool HasMappingForFile(string fileName)
        {
            return this.GetMappingForFile(fileName) != null;
        }

        /// <summary>
        /// Creates the mapping of a new subdirectory under this directory.
        /// </summary>
        /// <param name="subDirectoryName">The name of the subdirectory.</param>
        /// <returns>The new mapping, attached if this directory is.</returns>
        internal DirectoryMapping AddSubDirectory(string subDirectoryName)
        {
            Requires.NotNullOrEmpty(subDirectoryName, "subDirectoryName");
            this.CheckNameIsFree(subDirectoryName);
            return this.CreateDirectoryMapping(subDirectoryName);
        }

        /// <summary>
        /// Creates the mapping of a new file under this directory.
        /// </summary>
        /// <param name="fileName">The name of the file.</param>
        /// <returns>The new mapping, attached if this directory is.</returns>
        internal FileMapping AddFile(string fileName)
        {
            Requires.NotNullOrEmpty(fileName, "fileName");
            this.CheckNameIsFree(fileName);
            return this.CreateFileMapping(fileName, this.FileSystemMapping.GetPhysicalPath(this, fileName));
        }

        /// <summary>
        /// Indicates if another element than <paramref name="element"/> of the given name exists.
        /// </summary>
        internal bool HasMappingFor(string name, IFileSystemElementMapping element)
        {
            return this.subDirectoryMappings.Any(x => !ReferenceEquals(x, element) && IsNamed(x, name))
                || this.fileMappings.Any(x => !ReferenceEquals(x, element) && IsNamed(x, name));
        }

        internal void Add(IFileMapping fileMapping)
        {
            this.fileMappings.Add(fileMapping);
        }

        internal void Remove(IFileMapping fileMapping)
        {
            this.fileMappings.Remove(fileMapping);
        }

        internal void Add(IDirectoryMapping directoryMapping)
        {
            this.subDirectoryMappings.Add(directoryMapping);
        }

        internal void Remove(IDirectoryMapping directoryMapping)
        {
            this.subDirectoryMappings.Remove(directoryMapping);
        }

        /// <summary>
        /// Attaches this mapping and its content.
        /// </summary>
        internal override void Attach()
        {
            base.Attach();
            foreach (var child in this.Children.ToList())
            {
                if (!child.IsAttached)
                {
                    child.Attach();
                }
            }
        }

        /// <summary>
        /// Detaches this mapping and its content.
        /// </summary>
        internal override void Detach()
        {
            base.Detach();
            foreach (var child in this.Children.ToList())
            {
                if (child.IsAttached)
                {
                    child.Detach();
                }
            }
        }

        /// <summary>
        /// Creates the mapping of a subdirectory.
        /// </summary>
        protected abstract DirectoryMapping CreateDirectoryMapping(string subDirectoryName);

        /// <summary>
        /// Creates the mapping of a file whose content is stored at the given physical path.
        /// </summary>
        protected abstract FileMapping CreateFileMapping(string fileName, string filePhysicalPath);

        /// <summary>
        /// Adds this directory to the subdirectories of a new parent.
        /// </summary>
        protected override void AddToParent(DirectoryMapping newParent)
        {
            if (!newParent.SubDirectoryMappings.Contains(this))
            {
                newParent.Add(this);
            }
        }

        /// <summary>
        /// Removes this directory from the subdirectories of its parent.
        /// </summary>
        protected override void RemoveFromParent(DirectoryMapping parent)
        {
            parent.Remove(this);
        }

        private IEnumerable<FileSystemElementMapping> Children
        {
            get
            {
                return this.subDirectoryMappings.OfType<FileSystemElementMapping>()
                    .Concat(this.fileMappings.OfType<FileSystemElementMapping>());
            }
        }

        private void CheckNameIsFree(string name)
        {
            if (this.HasMappingFor(name, null))
            {
                throw new Exceptions.MappingExistsException(string.Format(Messages.MappingAlreadyExists, name, this.Path));
            }
        }

        private static bool IsNamed(IFileSystemElementMapping mapping, string name)
        {
            return string.Equals(mapping.Name, name, StringComparison.OrdinalIgnoreCase);
        }
    }
}
