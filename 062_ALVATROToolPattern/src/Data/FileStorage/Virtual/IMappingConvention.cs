namespace ALVATRO.ToolPattern.Data.FileStorage.Virtual
{
    /// <summary>
    /// Interface for the mapping convention
    /// </summary>
    public interface IMappingConvention
    {
        /// <summary>
        /// Maps the file path
        /// </summary>
        /// <param name="logicalPath">the path to map</param>
        /// <returns>the mapped path</returns>
        string MapForFile(string logicalPath);

        /// <summary>
        /// Maps the mapping path
        /// </summary>
        string MapForMapping(string logicalPath);
    }
}
