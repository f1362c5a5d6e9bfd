/*
 * Directory utilities. Empty removes a directory and everything in it. Copy and CopyAll replicate
 * a directory tree recursively into a target, creating directories as needed.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Helper.File
{
    public class FileTools
    {
        public static void Empty(string dir)
        {
            try
            {
                var directory = new DirectoryInfo(dir);

                foreach (var file in directory.GetFiles())
                    file.Delete();

                foreach (var subDirectory in directory.GetDirectories())
                    subDirectory.Delete(true);

                // The directory itself is deleted last, after its contents. Any failure along the
                // way, such as a missing directory or a locked file, is caught and ignored,
                // leaving whatever was not yet removed.
                Directory.Delete(dir);
            }
            catch { }
        }

        public static void Copy(string sourceDirectory, string targetDirectory, bool overwrite = true)
        {
            var diSource = new DirectoryInfo(sourceDirectory);
            var diTarget = new DirectoryInfo(targetDirectory);

            CopyAll(diSource, diTarget, overwrite);
        }

        /// <summary>
        /// Copies depth-first: files at this level first, then each subdirectory. When overwrite is
        /// false, an existing target file makes CopyTo throw and stops the copy.
        /// </summary>
        public static void CopyAll(DirectoryInfo source, DirectoryInfo target, bool overwrite = true)
        {
            if (Directory.Exists(target.FullName) == false)
            {
                Directory.CreateDirectory(target.FullName);
            }

            // Copie de chacun des fichiers de répertoires source vers target
            foreach (FileInfo file in source.GetFiles())
            {
                Debug.WriteLine("Copying {0}\\{1}", target.FullName, file.Name);
                file.CopyTo(Path.Combine(target.FullName, file.Name), overwrite);
            }

            // Copie de chacun des sous-répertoires
            DirectoryInfo targetSubDirectory;
            foreach (DirectoryInfo subDir in source.GetDirectories())
            {
                // CreateSubdirectory returns the directory if it already exists, so copying into a
                // populated target merges the two trees.
                targetSubDirectory = target.CreateSubdirectory(subDir.Name);
                CopyAll(subDir, targetSubDirectory, overwrite);
            }
        }
    }
}
