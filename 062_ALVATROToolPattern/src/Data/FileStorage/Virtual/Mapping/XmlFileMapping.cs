namespace ALVATRO.ToolPattern.Data.FileStorage.Virtual.Mapping
{
    /// <summary>
    /// Represents a file mapping for xml based mapping serializer
    /// </summary>
    public class XmlFileMapping : FileMapping
    {
        private readonly string mappingPhysicalPath;
        private readonly IMappingStateManager mappingStateManager;

        /// <summary>
        /// Gets the physical path to the mapping file.
        /// </summary>
        /// <value>The physical path to the mapping file.</value>
        public override string MappingPhysicalPath
        {
            get { return this.mappingPhysicalPath; }
        }

        internal XmlFileMapping(IFileSystemMapping fileSystemMapping, string name, string physcialPath,
            string mappingPhysicalPath, IMappingStateManager mappingStateManager)
            : base(fileSystemMapping, name, physcialPath, null)
        {
            Requires.NotNull(mappingPhysicalPath, "mappingPhysicalPath");
            Requires.NotNull(mappingStateManager, "mappingStateManager");

            this.mappingPhysicalPath = mappingPhysicalPath;
            this.mappingStateManager = mappingStateManager;
        }

        internal override void Attach ()
        {
            base.Attach();
            // Attaching queues this mapping as added for the next save.
            mappingStateManager.Add(this);
        }

        internal override void Detach ()
        {
            base.Detach();
            // Detaching queues this mapping's file for deletion on the next save.
            mappingStateManager.Remove(this);
        }
    }
}
