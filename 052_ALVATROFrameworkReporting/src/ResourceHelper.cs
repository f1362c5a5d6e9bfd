/*
 * File helpers for preparing a working folder: recursive copying of a directory tree, and
 * extraction of a zip archive held in a stream.
 */
namespace ALVATRO.Framework.Reporting
{
    using System;
    using System.IO;
    using global::Ionic.Zip;

    internal static class ResourceHelper
    {
        internal static void Copy(String source, String destination)
        {
            if (!Directory.Exists(destination))
            {
                Directory.CreateDirectory(destination);
            }
            foreach (String file in Directory.GetFiles(source))
            {
                // Existing files at the destination are overwritten, and subfolders are copied by
                // recursion under the same names.
                File.Copy(file, Path.Combine(destination, Path.GetFileName(file)), true);
            }
            foreach (String directory in Directory.GetDirectories(source))
            {
                Copy(directory, Path.Combine(destination, Path.GetFileName(directory)));
            }
        }

        internal static Boolean Unzip(Stream stream, String destination)
        {
            if (ZipFile.IsZipFile(stream, false))
            {
                // The zip check reads from the stream, so the stream is rewound before the archive
                // is read; this needs a seekable stream.
                stream.Seek(0, SeekOrigin.Begin);
                using (ZipFile archive = ZipFile.Read(stream))
                {
                    foreach (ZipEntry entry in archive)
                    {
                        entry.Extract(destination, ExtractExistingFileAction.OverwriteSilently);
                    }
                }
                return true;
            }
            // Not a zip: nothing is extracted, and the caller uses the stream itself.
            return false;
        }
    }
}
