/*
 * Thin wrappers over System.IO. CreateDirectory creates the directory only when it is missing and
 * returns the path for chaining. DeleteDirectory removes a directory recursively, and only if it
 * exists.
 */
using System.IO;

namespace MELSALIO.PSxBuilder.AppConverter.V1.Utilities.Helpers
{
    public class FileUtilities
    {
        public static string GetDirectoryName(string fileFromCurrentDir)
        {
            return Path.GetDirectoryName(fileFromCurrentDir);
        }
        public static string CreateDirectory(string path)
        {
            if (!Directory.Exists(path))
                Directory.CreateDirectory(path);
            
            return path;
        }
        public static void DeleteDirectory(string path)
        {
            if (Directory.Exists(path))
                Directory.Delete(path, true);
        }
    }
}
