/*
 * Runs an external archiver, whose path comes from the environment entry ZIP_EXE, in a hidden
 * window to extract or create archives. Both methods return false without starting anything when
 * their source is missing, and otherwise true once the process is started. They wait for it to
 * finish only when asked, and never read its exit code.
 */
using System;
using System.Diagnostics;
using System.IO;
using MELSALIO.Common.Utilities;

namespace MELSALIO.PSxBuilder.Utilities
{
    public static class ZipTool
    {
        /// <summary>
        /// Resolved once when the class is first used, so ApplicationContext.Environment must
        /// already be a BuilderEnvironment by then, or the cast throws.
        /// </summary>
        private static readonly BuilderEnvironment Env = (BuilderEnvironment)ApplicationContext.Environment;

        public static bool Unzip(string sourceFileFullPath, string destinationPath, bool wait)
        {
            if (File.Exists(sourceFileFullPath))
            {
                // An empty destination falls back to the project folder, which is not created
                // here.
                if (string.IsNullOrEmpty(destinationPath))
                {
                    destinationPath = Env.ProjectFolder;
                }
                else if (!Directory.Exists(destinationPath))
                {
                    Directory.CreateDirectory(destinationPath);
                }
                
                // Both paths are wrapped in quotes so that spaces survive. The switch text is
                // passed unchanged to the configured executable.
                var proc = Process.Start(new ProcessStartInfo
                {
                    WindowStyle = ProcessWindowStyle.Hidden,
                    CreateNoWindow = true,
                    UseShellExecute = false,
                    FileName = Env.Retrieve("ZIP_EXE"),
                    Arguments = string.Format("x {0} -o{1} -aoa",
                                                QuoteFileName(sourceFileFullPath),
                                                QuoteFileName(destinationPath))
                });    

                if (wait)
                {
                    proc.WaitForExit();
                }
                
                return true;             
            }

            return false;
        }

        public static bool Zip(string sourceDir, string FileDest, bool wait)
        {
            //Creates a new instance of ProcessStartInfo class.
            //So as to start the process we need to pass the information
            if (Directory.Exists(sourceDir.TrimEnd(new char[] { '*' })))
            {
                if (File.Exists(FileDest))
                {
                    // An existing archive is moved aside to FileDest plus ".bak", deleting any
                    // older backup first because File.Move fails when the target exists.
                    string zipfilebackup = FileDest + ".bak";

                    if (File.Exists(zipfilebackup))
                    {
                        File.Delete(zipfilebackup);
                    }
                    File.Move(FileDest, zipfilebackup);
                }

                var proc = Process.Start(new ProcessStartInfo
                {
                    WindowStyle = ProcessWindowStyle.Hidden,
                    CreateNoWindow = true,
                    UseShellExecute = false,
                    FileName = Env.Retrieve("ZIP_EXE"),
                    Arguments = string.Format("a -tzip {0} {1} ", 
                                                QuoteFileName(FileDest),
                                                QuoteFileName(sourceDir))
                });

                if (wait)
                    proc.WaitForExit();

                return true;             
            }
            return false;
        }

        private static object QuoteFileName(string file)
        {
            return string.Format("\"{0}\"", file);
        }
    }
}
