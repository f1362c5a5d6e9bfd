namespace ALVATRO.ToolPattern.Data.FileStorage.Virtual.Mapping
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Represents a mapping contract for a file
    /// </summary>
    [DataContract]
    internal class FileMappingContract : MappingBaseContract
    {
        /// <summary>
        /// Gets or sets the path where the physical content resides.
        /// </summary>
        [DataMember]
        public string Path { get; set; }
    }
}
