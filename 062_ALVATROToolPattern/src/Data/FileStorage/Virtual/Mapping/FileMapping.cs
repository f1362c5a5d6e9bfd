namespace ALVATRO.ToolPattern.Data.FileStorage.Virtual.Mapping
{
    /// <summary>
    /// Represents a mapping for a file
    /// </summary>
    public class FileMapping : FileSystemElementMapping, IFileMapping
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FileMapping" /> class.
        /// </summary>
        /// <param name="fileSystemMapping">The file system mapping.</param>
        /// <param name="name">The name.</param>
        /// <param name="physcialPath">The physcial path.</param>
        /// <param name="parentMapping">The parent mapping.</param>
        public FileMapping(IFileSystemMapping fileSystemMapping, string name, string physcialPath,
                           DirectoryMapping parentMapping)
            : base(fileSystemMapping, name)
        {
            // The physical path is required. The parent may be null and is assigned later.
            Requires.NotNullOrEmpty(physcialPath, "physcialPath");

            this.Parent = parentMapping;
            this.PhysicalPath = physcialPath;
        }

        /// <summary>
        /// Gets the physical path.
        /// </summary>
        /// <value>The physical path.</value>
        public string PhysicalPath
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the absolute phyiscal path to the mapping.
        /// </summary>
        /// <value>The absolute phyiscal path.</value>
        public string AbsolutePhyscialPath
        {
            // Plain concatenation, so PhysicalPath must start with a separator. For example
            // "C:\vfs" + "\ab\cd" gives "C:\vfs\ab\cd".
            get { return this.FileSystemMapping.BasePath + this.PhysicalPath; }
        }

        /// <summary>
        /// Gets the physical path to the mapping file.
        /// </summary>
        /// <value>The physical path to the mapping file.</value>
        public override string MappingPhysicalPath
        {
            // A plain file mapping has no mapping file of its own. Subclasses that store one
            // override this.
            get { throw ExceptionBuilder.NotSupported(); }
        }

        /// <summary>
        /// Add file mapping to new parent.
        /// </summary>
        /// <param name="newParent">The new parent.</param>
        protected override void AddToParent(DirectoryMapping newParent)
        {
            // The containment check keeps the same file from being listed twice under one parent.
            if (!newParent.FileMappings.Contains(this))
            {
                newParent.Add(this);
            }
        }

        /// <summary>
        /// Remove file mapping from parent.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected override void RemoveFromParent(DirectoryMapping parent)
        {
            parent.Remove(this);
        }
    }
}
