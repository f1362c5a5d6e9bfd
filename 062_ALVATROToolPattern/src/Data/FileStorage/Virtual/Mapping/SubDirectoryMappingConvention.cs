namespace ALVATRO.ToolPattern.Data.FileStorage.Virtual.Mapping
{
    using System;
    using System.IO;

    /// <summary>
    /// Represents a convention for a virtual file system where all files resides in sub directories
    /// </summary>
    /// <remarks>
    /// This implementation uses the first 2 characters of a new GUID to generate a directory
    /// path. The rest of the GUID will be the file name.
    /// </remarks>
    public class SubDirectoryMappingConvention : IMappingConvention
    {
        /// <summary>
        /// Returns the physical path of the file. The path is a relative path to the root path of the file system.
        /// </summary>
        /// <param name="logicalPath">The logical path of the virtual file system.</param>
        /// <returns>
        /// The relative path to the root of the file system.
        /// </returns>
        public string MapForFile(string logicalPath)
        {
            var file = Guid.NewGuid().ToString();
            // A GUID string such as "3f2504e0-..." splits into the directory "3f" and the file
            // "2504e0-...", spreading files over at most 256 folders.
            var directory = file.Remove(2);
            var fileName = file.Remove(0, 2);

            return string.Format(@"\{0}", Path.Combine(directory, fileName));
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
            var file = Guid.NewGuid().ToString();
            var directory = file.Remove(2);
            var fileName = file.Remove(0, 2);

            // The ".map.xml" suffix lets the serializer find the file when loading.
            return string.Format(@"\{0}{1}", Path.Combine(directory, fileName), ".map.xml");
        }
    }
}
