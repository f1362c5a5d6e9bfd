/*
 * Extracts and creates zip archives by starting the 7za.exe found in the environment's resources
 * folder as a hidden child process. Each method returns false when its source does not exist,
 * prepares the destination and builds a quoted command line. It can then block until the process
 * ends. A true result means only that the process was started, since the exit code is never read.
 */
using System;
using System.IO;
using System.Diagnostics;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Application;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Application;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Helper.File
{
    using File = System.IO.File;

    public static class ZipTool
    {
        /// <summary>
        /// Env is read once, when the class is first used, so ApplicationContext.Environment must
        /// already be set by then.
        /// </summary>
        private static readonly IEnvironment Env = ApplicationContext.Environment;

        public static bool Unzip(string sourceFileFullPath, string destinationPath, bool wait)
        {
            if (File.Exists(sourceFileFullPath))
            {
                // An empty destination falls back to the project folder; a missing one is created.
                if (string.IsNullOrEmpty(destinationPath))
                {
                    destinationPath = Env.ProjectFolder;
                }
                else if (!Directory.Exists(destinationPath))
                {
                    Directory.CreateDirectory(destinationPath);
                }
               Debug.Assert(Directory.Exists(destinationPath));

                ProcessStartInfo proc = new ProcessStartInfo();
                {
                    proc.WindowStyle = ProcessWindowStyle.Hidden;
                    proc.CreateNoWindow = true;
                    // With UseShellExecute false the executable is started directly, which
                    // CreateNoWindow needs in order to take effect.
                    proc.UseShellExecute = false;

                    proc.FileName = Path.Combine(Env.ResourcesPath, "7za.exe");
                    // For example a.zip into C:\out gives x "a.zip" -o"C:\out" -aoa: extract with
                    // full paths into that folder and overwrite existing files without prompting.
                    proc.Arguments = string.Format("x {0} -o{1} -aoa", QuoteFileName(sourceFileFullPath), QuoteFileName(destinationPath));
                    string fullCommand = proc.FileName + " " + proc.Arguments;
                    ApplicationContext.Logger.Information(fullCommand);
                }
                var proces = Process.Start(proc);

                if (wait)
                {
                    // Without the wait the method returns while 7za may still be writing, so
                    // callers must not read the destination yet.
                    proces.WaitForExit();
                }

                return true;
            }
            return false;
        }

        public static bool Zip(string sourceDir, string FileDest, bool wait)
        {
            // A trailing asterisk is trimmed only for this existence check; sourceDir is still
            // passed to 7za with the asterisk included.
            if (Directory.Exists(sourceDir.TrimEnd(new char[] { '*' })))
            {
                //Do not overwrite existing file: removes old one
                if (File.Exists(FileDest))
                {
                    // An existing archive is renamed to .bak, replacing any earlier .bak, so the a
                    // command writes a new archive instead of adding to the old one.
                    var oldFileDest = FileDest + ".bak";
                    if (File.Exists(oldFileDest))
                    {
                        File.Delete(oldFileDest);
                    }
                    File.Move(FileDest, oldFileDest);
                }
                Debug.Assert(!File.Exists(FileDest));

                //It doesn't support * sign
                var process = Process.Start(new ProcessStartInfo()
                {
                    WindowStyle = ProcessWindowStyle.Hidden,
                    CreateNoWindow = true,
                    UseShellExecute = false,

                    FileName = Path.Combine(Env.ResourcesPath, "7za.exe"),
                    Arguments = string.Format("a -tzip {0} {1} ", QuoteFileName(FileDest), QuoteFileName(sourceDir))
                });


                if (wait)
                {
                    process.WaitForExit();
                }

                return true;
            }
            return false;
        }


        private static object QuoteFileName(string file)
        {
            // Double quotes keep paths that contain spaces together as a single command-line
            // argument.
            return string.Format("\"{0}\"", file);
        }
    }
}
