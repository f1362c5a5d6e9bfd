namespace ALVATRO.ToolPattern.Data.FileStorage.Virtual.Mapping
{
    /// <summary>
    /// Represents a mapping to an directory
    /// </summary>
    public class XmlDirectoryMapping : DirectoryMapping
    {
        private string _mappingPhysicalPath;
        private readonly IMappingStateManager mappingStateManager;

        /// <summary>
        /// Initializes a new instance of the <see cref="XmlDirectoryMapping" /> class.
        /// </summary>
        /// <param name="fileSystemMapping">The file system mapping.</param>
        /// <param name="mappingPhysicalPath">
        /// The physical path that defines where the mapping is stored
        /// </param>
        /// <param name="mappingStateManager">The mapping state manager.</param>
        public XmlDirectoryMapping(IFileSystemMapping fileSystemMapping, string mappingPhysicalPath, IMappingStateManager mappingStateManager)
            : base(fileSystemMapping)
        {
            Requires.NotNull(mappingPhysicalPath, "mappingPhysicalPath");
            Requires.NotNull(mappingStateManager, "mappingStateManager");

            this._mappingPhysicalPath = mappingPhysicalPath;
            this.mappingStateManager = mappingStateManager;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="XmlDirectoryMapping" /> class.
        /// </summary>
        /// <param name="fileSystemMapping">The file system mapping.</param>
        /// <param name="mappingPhysicalPath">
        /// The physical path that defines where the mapping is stored.
        /// </param>
        /// <param name="mappingStateManager">The mapping state manager.</param>
        /// <param name="directoryName">The name of the directory.</param>
        public XmlDirectoryMapping(IFileSystemMapping fileSystemMapping, string mappingPhysicalPath, IMappingStateManager mappingStateManager, string directoryName)
            : base(fileSystemMapping, directoryName, null)
        {
            // This constructor is used for non-root directories. The other constructor, which
            // takes no name, is used for the root.
            Requires.NotNull(directoryName, "name");
            Requires.NotNull(mappingPhysicalPath, "mappingPhysicalPath");
            Requires.NotNull(mappingStateManager, "mappingStateManager");

            this.Name = directoryName;
            this._mappingPhysicalPath = mappingPhysicalPath;
            this.mappingStateManager = mappingStateManager;
        }

        /// <summary>
        /// Gets the physical path to the mapping file.
        /// </summary>
        /// <value>The physical path to the mapping file.</value>
        public override string MappingPhysicalPath
        {
            get { return this._mappingPhysicalPath; }
        }

        /// <summary>
        /// Creates a directory mapping.
        /// </summary>
        /// <param name="subDirectoryName">The sub directory name.</param>
        /// <returns>Returns a XML-based directory mapping.</returns>
        protected override DirectoryMapping CreateDirectoryMapping(string subDirectoryName)
        {
            // Each subdirectory gets its own mapping file, placed by the convention.
            string physicalPath = FileSystemMapping.GetPhysicalPath(this, subDirectoryName, true);

            return new XmlDirectoryMapping(this.FileSystemMapping, physicalPath, mappingStateManager, subDirectoryName)
                           {
                               Parent = this
                           };
        }

        /// <summary>
        /// Creates a file mapping.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <param name="filePhysicalPath">The phyiscal path to the file.</param>
        /// <returns>Returns a XML-based file mapping</returns>
        protected override FileMapping CreateFileMapping(string fileName, string filePhysicalPath)
        {
            // The file gets its mapping file path from the convention, while its content path is
            // passed in by the caller.
            string physicalPath = FileSystemMapping.GetPhysicalPath(this, fileName, true);

            return new XmlFileMapping(this.FileSystemMapping, fileName, filePhysicalPath, physicalPath, mappingStateManager)
                           {
                               Parent = this
                           };
        }

        internal override void Attach ()
        {
            base.Attach();
            // Attaching queues this mapping as added, so it is written on the next Persist.
            mappingStateManager.Add(this);
        }

        internal override void Detach ()
        {
            base.Detach();
            // Detaching queues this mapping as removed, so its file is deleted on the next
            // Persist.
            mappingStateManager.Remove(this);
        }
    }
}
