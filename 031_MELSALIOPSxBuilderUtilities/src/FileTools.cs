/*
 * Directory helpers. Empty deletes a directory with everything inside it and silently ignores any
 * failure. Copy and CopyAll mirror a source tree into a target, creating folders as needed and
 * recursing into each subdirectory.
 */
using System;
using System.Collections.Generic;
using System.IO;
using MELSALIO.Common.Utilities;
using MELSALIO.Common.Interface.Application;

namespace MELSALIO.PSxBuilder.Utilities
{
    public class FileTools
    {
        public static void Empty(string dir)
        {
            try
            {
                DirectoryInfo d = new DirectoryInfo(dir);

                foreach (FileInfo file in d.GetFiles())
                {
                    file.Delete();
                }

                foreach (DirectoryInfo subDirectory in d.GetDirectories())
                {
                    subDirectory.Delete(true);
                }

                // Files and subfolders are removed first because a non-recursive Directory.Delete
                // fails on a directory that still has contents.
                System.IO.Directory.Delete(dir);
            }
            catch
            {
                //si impossible on ne fait rien surtout pas de log les sources sont tous accessibles
            }
        }

        public static void Copy(string sourceDirectory, string targetDirectory, bool overwrite = true)
        {
            DirectoryInfo sd = new DirectoryInfo(sourceDirectory);
            DirectoryInfo td = new DirectoryInfo(targetDirectory);

            CopyAll(sd, td, overwrite);
        }


        /// <summary>
        /// Creates the target if it is missing, copies this level's files, then recurses into each
        /// subfolder. With overwrite false, an existing file of the same name makes CopyTo throw
        /// and stops the copy.
        /// </summary>
        public static void CopyAll(DirectoryInfo source, DirectoryInfo target, bool overwrite = true)
        {
            if (!Directory.Exists(target.FullName))
            {
                Directory.CreateDirectory(target.FullName);
            }

            // Copy each file into the new directory.
            foreach (FileInfo fi in source.GetFiles())
            {
                fi.CopyTo(Path.Combine(target.FullName, fi.Name), overwrite);
            }

            // Copy each subdirectory using recursion.
            foreach (DirectoryInfo diSourceSubDir in source.GetDirectories())
            {
                DirectoryInfo nextTargetSubDir =
                    target.CreateSubdirectory(diSourceSubDir.Name);
                CopyAll(diSourceSubDir, nextTargetSubDir, overwrite);
            }
        }
    }
}
