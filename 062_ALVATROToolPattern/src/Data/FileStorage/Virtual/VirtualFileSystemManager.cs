using ALVATRO.ToolPattern.Data.FileStorage.Virtual.Mapping;

namespace ALVATRO.ToolPattern.Data.FileStorage.Virtual
{
    /// <summary>
    /// Creates an default instance of the DefaultFileSystemManager with the VirtualFileSystem.
    /// </summary>
    public class VirtualFileSystemManager : DefaultFileSystemManager
    {
        /// <summary>
        /// Instantiates a new VirtualFileSystemManager using the default file schema.
        /// </summary>
        public VirtualFileSystemManager() 
        {
            // The default setup uses the XML mapping with the flat convention and registers it
            // under the "file.vfs" schema.
            var mappingFactory = new XmlFileSystemMappingFactory(new FlatFileSystemConvention());
            
            RegisterProvider(new VirtualFileSystemProvider(mappingFactory), "file.vfs");
        }

        /// <summary>
        /// Instantiates a new VirtualFileSystemManager with the given IFileSystemMappingFactory
        /// using the default file schema.
        /// </summary>
        /// <param name="fileSystemMappingFactory">The mapping factory to use</param>
        public VirtualFileSystemManager(IFileSystemMappingFactory fileSystemMappingFactory)
        {
            // A null factory is still rejected, by the VirtualFileSystemProvider constructor.
            RegisterProvider(new VirtualFileSystemProvider(fileSystemMappingFactory), "file.vfs");
        }

        /// <summary>
        /// Instantiates a new VirtualFileSystemManager with the given IFileSystemMappingFactory.
        /// </summary>
        /// <param name="fileSystemMappingFactory">The mapping factory to use</param>
        /// <param name="fileSystemSchema">THe file schema to use</param>
        public VirtualFileSystemManager(IFileSystemMappingFactory fileSystemMappingFactory, string fileSystemSchema)
        {
            // Both arguments are checked before anything is registered, so a bad schema leaves no
            // provider behind.
            Requires.NotNull(fileSystemMappingFactory, "fileSystemMappingFactory");
            Requires.NotNullOrEmpty(fileSystemSchema, "fileSystemSchema");

            RegisterProvider(new VirtualFileSystemProvider(fileSystemMappingFactory), fileSystemSchema);
        }

        /// <summary>
        /// Instantiates a new VirtualFileSystemManager using the default schema
        /// and the given IOperationsProvider instance
        /// </summary>
        /// <param name="operationsProvider">Operation provider for this filesystem instance</param>
        public VirtualFileSystemManager(IOperationsProvider operationsProvider)
            : base(operationsProvider)
        {
            // Same default factory and schema as the parameterless constructor, with the given
            // operations provider handed to the base manager.
            var mappingFactory = new XmlFileSystemMappingFactory(new FlatFileSystemConvention());

            RegisterProvider(new VirtualFileSystemProvider(mappingFactory), "file.vfs");
        }


        /// <summary>
        /// Instantiates a new VirtualFileSystemManager with the given IFileSystemMappingFactory
        /// using the default file schema and the given IOperationsProvider instance
        /// </summary>
        /// <param name="operationsProvider">Operation provider for this filesystem instance</param>
        /// <param name="fileSystemMappingFactory">The mapping factory to use</param>
        public VirtualFileSystemManager(IFileSystemMappingFactory fileSystemMappingFactory, IOperationsProvider operationsProvider)
            : base(operationsProvider)
        {
            // Uses the fixed "file.vfs" schema; the factory is checked by the provider
            // constructor.
            RegisterProvider(new VirtualFileSystemProvider(fileSystemMappingFactory), "file.vfs");
        }

        /// <summary>
        /// Instantiates a new VirtualFileSystemManager with the given IFileSystemMappingFactory
        /// and the given IOperationsProvider instance.
        /// </summary>
        /// <param name="operationsProvider">Operation provider for this filesystem instance</param>
        /// <param name="fileSystemMappingFactory">The mapping factory to use</param>
        /// <param name="fileSystemSchema">THe file schema to use</param>
        public VirtualFileSystemManager(IFileSystemMappingFactory fileSystemMappingFactory, 
            string fileSystemSchema, IOperationsProvider operationsProvider)
            : base(operationsProvider)
        {
            // Both arguments are checked before registering, as in the constructor without an
            // operations provider.
            Requires.NotNull(fileSystemMappingFactory, "fileSystemMappingFactory");
            Requires.NotNullOrEmpty(fileSystemSchema, "fileSystemSchema");

            RegisterProvider(new VirtualFileSystemProvider(fileSystemMappingFactory), fileSystemSchema);
        }
    }
}
