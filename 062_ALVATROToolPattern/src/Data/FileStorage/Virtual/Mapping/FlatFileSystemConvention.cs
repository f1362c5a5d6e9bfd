namespace ALVATRO.ToolPattern.Data.FileStorage.Virtual.Mapping
{
    using System;

    /// <summary>
    /// Represents a convention for a virtual file system where all file resides in a single directory
    /// </summary>
    public class FlatFileSystemConvention : IMappingConvention
    {
        private const int MaxFileLength = 259;

        /// <summary>
        /// Returns the physical path of the file. The path is a relative path to the root path of the file system.
        /// </summary>
        /// <param name="logicalPath">The logical path of the virtual file system.</param>
        /// <returns>
        /// The relative path to the root of the file system.
        /// </returns>
        public string MapForFile(string logicalPath)
        {
            // Every call returns a new random name such as "\{guid}", so the same logical path
            // never maps to the same file twice.
            var file = Guid.NewGuid();
            return string.Format("{0}{1}", "\\", file);
        }

        /// <summary>
        /// Returns the physical path of mapping file. The path is a relative path to the root path of the file system.
        /// </summary>
        /// <param name="logicalPath">The logical path of the virtual file system.</param>
        /// <returns>
        /// The relative path to the root of the file system. The path needs to end with '\[name of file].map.xml'
        /// </returns>
        public string MapForMapping(string logicalPath)
        {
            // The ".map.xml" suffix is what the serializer searches for when loading, so it must
            // stay.
            var file = Guid.NewGuid();
            return string.Format("{0}{1}{2}", "\\", file, ".map.xml");
        }
    }
}
