namespace ALVATRO.ToolPattern.Data.FileStorage.Virtual.Mapping
{
    using System.IO;

    using ALVATRO.ToolPattern.ComponentModel;

    /// <summary>
    /// Represents a file system mapping using root.map.xml and dynamic host definition (*.map.xml)
    /// </summary>
    public class DistributedXmlFileSystemMapping : DisposableBase, IFileSystemMapping
    {
        private readonly IMappingConvention mappingConvention;
        private readonly string _basePath;
        private readonly XmlDirectoryMapping _rootMapping;
        private readonly ISerializer<IDirectoryMapping> serializer;

        /// <summary>
        /// Initializes a new instance of the <see cref="DistributedXmlFileSystemMapping" /> class.
        /// </summary>
        /// <param name="mappingConvention">
        /// The mapping convention which is used to calculated the physical path of the mappings
        /// </param>
        /// <param name="serializer">
        /// The serializer which is used to store the mapping information
        /// </param>
        /// <param name="mappingStateManager">
        /// The mapping state manager.
        /// </param>
        /// <param name="basePath">
        /// The base path where the mapping resides in.
        /// </param>
        public DistributedXmlFileSystemMapping(IMappingConvention mappingConvention,
                                               ISerializer<IDirectoryMapping> serializer,
                                               IMappingStateManager mappingStateManager,
                                               string basePath)
        {
            Requires.NotNull(mappingConvention, "mappingConvention");
            Requires.NotNull(mappingStateManager, "mappingStateManager");
            Requires.NotNullOrEmpty(basePath, "basePath");
            Requires.NotNull(serializer, "serializer");

            this.mappingConvention = mappingConvention;
            this.serializer = serializer;
            this._basePath = basePath;

            // Existence of "root.map.xml" directly under basePath decides between loading and
            // creating a new layout, so basePath must be a local directory path.
            if (File.Exists(Path.Combine(basePath, "root.map.xml")))
            {
                this._rootMapping = (XmlDirectoryMapping)serializer.Deserialize(basePath, this);
            }
            else
            {
                // A fresh layout gets a root mapping stored at "\root.map.xml". It is queued as
                // added and persisted at once, so the next construction takes the load branch.
                this._rootMapping = new XmlDirectoryMapping(this, "\\root.map.xml", mappingStateManager);
                mappingStateManager.Add(this._rootMapping);
                this.Persist();
            }
        }

        /// <summary>
        /// Gets the mapping that defines the root directory.
        /// </summary>
        /// <value>The directory that defines the root directory.</value>
        public IDirectoryMapping RootMapping
        {
            get { return this._rootMapping; }
        }

        /// <summary>
        /// Gets the base path.
        /// </summary>
        /// <value>The base path.</value>
        public string BasePath
        {
            get { return this._basePath; }
        }

        /// <summary>
        /// Persists the file system mapping
        /// </summary>
        public void Persist()
        {
            this.serializer.Serialize(this.BasePath, this.RootMapping);
        }

        /// <summary>
        /// Gets the physical path for file.
        /// </summary>
        /// <param name="parentMapiping">The mapping which represents parent mapping.</param>
        /// <param name="elementName">The file name.</param>
        /// <returns>
        /// The physical path which is a part in the opperating systems file system
        /// </returns>
        public string GetPhysicalPath(IDirectoryMapping parentMapiping, string elementName)
        {
            return this.GetPhysicalPath(parentMapiping, elementName, false);
        }

        /// <summary>
        /// Gets the physical path.
        /// </summary>
        /// <param name="parentMapiping">The parent mapiping.</param>
        /// <param name="elementName">The element name.</param>
        /// <param name="isMapping">if set to <c>true</c> [is mapping].</param>
        /// <returns>The physical path of the element or of its mapping.</returns>
        public string GetPhysicalPath(IDirectoryMapping parentMapiping, string elementName, bool isMapping)
        {
            Requires.NotNull(parentMapiping, "parentMapiping");
            Requires.NotNullOrEmpty(elementName, "elementName");

            // The parent's logical path joined with the element name is handed to the convention.
            // The conventions shown ignore it.
            string logicalParentPath = Path.Combine(parentMapiping.Path, elementName);

            if (isMapping)
            {
                return this.mappingConvention.MapForMapping(logicalParentPath);
            }

            return this.mappingConvention.MapForFile(logicalParentPath);
        }

        /// <summary>
        /// Dereferences the mapping.
        /// </summary>
        public void Drop()
        {
            // Detaching the root marks the mappings for removal, so the following Persist deletes
            // their files.
            this._rootMapping.Detach();
            this.Persist();
        }

        /// <summary>
        /// Gets the mapping path for logical file.
        /// </summary>
        /// <param name="parentPath">The parent path.</param>
        /// <param name="elementName">Name of the element.</param>
        public void GetMappingPathForLogicalFile(string parentPath, string elementName)
        {
            Requires.NotNull(parentPath, "parentPath");
            Requires.NotNull(elementName, "elementName");
            
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources
        /// </summary>
        /// <param name="disposing">
        /// <c>true</c> to release both managed and unmanaged resources; <c>false</c> to release
        /// only unmanaged resources.
        /// </param>
        /// <remarks>
        /// We detach the whole mapping, so that we can residenly attach them again, if this
        /// instance gets loaded again.
        /// </remarks>
        protected override void Dispose(bool disposing)
        {
            // Dispose only detaches and does not persist, so nothing is removed on disk unless
            // Persist runs later.
            if (disposing && this.RootMapping != null)
            {
                ((DirectoryMapping)this.RootMapping).Detach();
            }
        }
    }
}
