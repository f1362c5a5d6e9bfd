namespace ALVATRO.ToolPattern.Data.FileStorage.Virtual.Mapping
{
    /// <summary>
    /// The XmlFileSystemMappingFactory creates instances which represents a <see
    /// cref="IFileSystemMapping" /> by processing xml definitions.
    /// </summary>
    public class XmlFileSystemMappingFactory : IFileSystemMappingFactory
    {
        private readonly IMappingConvention mappingConvention;

        /// <summary>
        /// Initializes a new instance of the <see cref="XmlFileSystemMappingFactory" /> class.
        /// </summary>
        /// <param name="mappingConvention">
        /// The mapping convention which is used to calculated the physical path of the mappings
        /// </param>
        public XmlFileSystemMappingFactory(IMappingConvention mappingConvention)
        {
            this.mappingConvention = mappingConvention;
        }

        /// <summary>
        /// Creates a <see cref="IFileSystemMapping" /> instance for the given virtual file system
        /// </summary>
        /// <param name="virtualFileSystem">
        /// The virtual file system which is used as base for the created mapping
        /// </param>
        /// <returns>
        /// The instantiated <see cref="IFileSystemMapping" /> which is based on the given virtual
        /// file system.
        /// </returns>
        public IFileSystemMapping CreateMappingFor(IVirtualFileSystem virtualFileSystem)
        {
            Requires.NotNull(virtualFileSystem, "virtualFileSystem");

            // Each mapping gets its own state manager, shared by the serializer and the mapping,
            // so that changes recorded by one are seen by the other.
            var mappingStateManager = new MappingStateManager();
            var serializer = new DistributedXmlFileMappingSerializer(new DefaultFileSystemManager(), mappingStateManager);            
            // The virtual file system's path becomes the base path, and constructing the mapping
            // loads or creates "root.map.xml" there.
            return new DistributedXmlFileSystemMapping(this.mappingConvention, serializer, mappingStateManager, virtualFileSystem.Path);
        }
    }
}
