using System.IO;

namespace MELSALIO.PSxBuilder.AppConverter.V1.Utilities.GenericTools
{
    public class FileTools
    {
        #region Methods
        /// <summary>
        /// Empty a directory
        /// </summary>
        /// <param name="dir">directory to empty</param>
        public static void Empty(string dir)
        {
            // Every failure is swallowed, so callers cannot tell whether the directory was emptied
            // or removed.
            try
            {
                var directory = new DirectoryInfo(dir);
                foreach (FileInfo file in directory.GetFiles()) file.Delete();
                foreach (DirectoryInfo subDirectory in directory.GetDirectories()) subDirectory.Delete(true);
                // The directory itself is removed too. This non-recursive delete needs it empty,
                // which is why files and subdirectories go first.
                Directory.Delete(dir);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Copy a directory
        /// </summary>
        /// <param name="sourceDirectory">directory to copy</param>
        /// <param name="targetDirectory">destination directory</param>
        /// <param name="overwrite">indicate if the copy overwrite the existing items</param>
        public static void Copy(string sourceDirectory, string targetDirectory, bool overwrite = true)
        {
            DirectoryInfo source = new DirectoryInfo(sourceDirectory);
            DirectoryInfo target = new DirectoryInfo(targetDirectory);

            CopyAll(source, target, overwrite);
        }

        /// <summary>
        /// Copy all the items of a directory
        /// </summary>
        /// <param name="source">directory to copy</param>
        /// <param name="target">destination directory</param>
        /// <param name="overwrite">indicate if the copy overwrite the existing items</param>
        public static void CopyAll(DirectoryInfo source, DirectoryInfo target, bool overwrite = true)
        {
            // Also creates any missing parents of the target before files are copied.
            if (!Directory.Exists(target.FullName))
            {
                Directory.CreateDirectory(target.FullName);
            }

            // Copy each file into the new directory.
            foreach (FileInfo fi in source.GetFiles())
            {
                System.Diagnostics.Debug.WriteLine(@"Copying {0}\{1}", target.FullName, fi.Name);
                // With overwrite false, an existing target file throws IOException and aborts the
                // rest of the copy.
                fi.CopyTo(Path.Combine(target.FullName, fi.Name), overwrite);
            }

            // Copy each subdirectory using recursion.
            foreach (DirectoryInfo diSourceSubDir in source.GetDirectories())
            {
                // CreateSubdirectory returns an existing folder as is, so copying into a populated
                // tree merges into it.
                DirectoryInfo nextTargetSubDir =
                    target.CreateSubdirectory(diSourceSubDir.Name);
                CopyAll(diSourceSubDir, nextTargetSubDir, overwrite);
            }
        }
        #endregion
    }
}
