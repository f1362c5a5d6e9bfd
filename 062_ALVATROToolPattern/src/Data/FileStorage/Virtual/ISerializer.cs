namespace ALVATRO.ToolPattern.Data.FileStorage.Virtual
{
    /// <summary>
    /// Serializer interface for Virtual filesystem Mapping
    /// </summary>
    public interface ISerializer<T>
    {
        /// <summary>
        /// Deserialize a stream of version controlled xmlmapping to IFileSystemMapping object instance
        /// </summary>
        /// <param name="path">mapping path</param>
        /// <param name="mapping">File system mapping instance</param>
        /// <returns>IFileSystemMapping object instance</returns>
        T Deserialize(string path, IFileSystemMapping mapping);

        /// <summary>
        /// Serialize an IFileSystemMapping object instance to a stream an write a version controlled xmlmapping
        /// </summary>
        /// <param name="path">mapping path</param>
        void Serialize(string path, T value);
    }
}
