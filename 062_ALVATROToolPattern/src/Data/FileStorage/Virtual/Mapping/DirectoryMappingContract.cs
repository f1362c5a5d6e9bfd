namespace ALVATRO.ToolPattern.Data.FileStorage.Virtual.Mapping
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Represents a mapping contract for a directory
    /// </summary>
    [DataContract]
    internal class DirectoryMappingContract : MappingBaseContract
    {
    }
}
