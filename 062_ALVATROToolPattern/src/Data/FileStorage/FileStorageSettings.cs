namespace ALVATRO.ToolPattern.Data.FileStorage {
    /// <summary>
    /// Represents settings used by FileStorage services.
    /// </summary>
    public class FileStorageSettings {
        #region XML Mapping
        #region Path
        /// <summary>
        /// Default root path.
        /// </summary>
        public const string RootPath = "\\";

        /// <summary>
        /// Default path for centralized XML mapping file.
        /// </summary>
        public const string CentralizedXmlMappingFilePath = @"mapping\map.xml";

        /// <summary>
        /// Default root path for distributed Xml mapping files
        /// <see cref="FileStorageSettings.RootPath"/>
        /// </summary>
        public const string DistributedRootXmlMappingFilePath = "root.map.xml";

        /// <summary>
        /// Default extension for mapping files.
        /// </summary>
        public const string MappingFileExtension = ".map.xml";
        #endregion

        # endregion

        # region FVS Settings
        /// <summary>
        /// Default VirtualFileSystem schema.
        /// </summary>
        public const string DefaultVirtualFileSystemSchema = "file.vfs";
        #endregion
    }
}
