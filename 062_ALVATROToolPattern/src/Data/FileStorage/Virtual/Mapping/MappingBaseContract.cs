namespace ALVATRO.ToolPattern.Data.FileStorage.Virtual.Mapping
{
    using System.Runtime.Serialization;

    /// <summary>
    /// The stored form of a mapping: its name and the mapping file path of its parent (empty for
    /// the root). The known types let one serializer for this base read and write both kinds.
    /// </summary>
    [DataContract]
    [KnownType(typeof(DirectoryMappingContract))]
    [KnownType(typeof(FileMappingContract))]
    public abstract class MappingBaseContract
    {
        /// <summary>
        /// Gets or sets the name of the element.
        /// </summary>
        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the mapping file path of the parent directory mapping.
        /// </summary>
        [DataMember]
        public string Parent { get; set; }
    }
}
