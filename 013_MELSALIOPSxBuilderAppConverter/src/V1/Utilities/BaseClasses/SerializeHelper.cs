/*
 * Loads and saves any class with a parameterless constructor as indented XML, reporting failure as
 * null or false instead of throwing. It also packs and unpacks directories by starting the 7za.exe
 * archiver found in the current directory. Zip and Unzip only start that process and return true
 * once it is started. With wait false they return before the archiver finishes, and their result
 * never reflects its outcome.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace MELSALIO.PSxBuilder.AppConverter.V1.Utilities.BaseClasses
{
    public static class SerializeHelper<T> where T : class, new()
    {
        /// <summary>
        /// The executable name is resolved against the current working directory when Zip or Unzip
        /// starts it.
        /// </summary>
        public const string ZIP = "7za.exe";

        /// <summary>
        /// Returns null both when the file is missing and when it cannot be deserialized. In debug
        /// builds a failure also raises an assertion showing the inner exception's message when
        /// there is one.
        /// </summary>
        public static T Load(string path)
        {
            if (!File.Exists(path))
                return default(T);
            T obj = new T();
            try
            {
                XmlSerializer ser = null;
                ser = new XmlSerializer(typeof(T));
                using (System.Xml.XmlReader reader = System.Xml.XmlReader.Create(path))
                {
                    obj = (T)ser.Deserialize(reader);
                }
            }
            catch (Exception exc)
            {
                System.Diagnostics.Debug.Fail(String.Format("Unable to deserialize '{0}'", path),
                         exc.InnerException != null ? exc.InnerException.Message : exc.Message);
                return default(T);
            }

            return obj;
        }

        /// <summary>
        /// Creates the target directory first, then overwrites any existing file. A null object or
        /// any exception yields false.
        /// </summary>
        public static bool Save(T obj,string path)
        {
            if (obj == null) return false;
            try
            {
                FileInfo FI = new FileInfo(path);
                if (!Directory.Exists(FI.DirectoryName)) Directory.CreateDirectory(FI.DirectoryName);
                XmlSerializer xs = new XmlSerializer(typeof(T));
                using (System.Xml.XmlWriter writer = System.Xml.XmlWriter.Create(path, new XmlWriterSettings { Indent = true }))
                {
                    xs.Serialize(writer, obj);
                }
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Extracts into destinationPath, created when missing, falling back to the current directory
        /// when it is empty; -aoa overwrites existing files without asking.
        /// </summary>
        public static bool Unzip(string sourceFileFullPath, string destinationPath, bool wait)
        {
            if (File.Exists(sourceFileFullPath))
            {
                // After this step, the fallback below applies to an empty name or to a directory
                // that still does not exist after the creation attempt.
                if (!string.IsNullOrEmpty(destinationPath) && !Directory.Exists(destinationPath))
                    Directory.CreateDirectory(destinationPath);
                if (string.IsNullOrEmpty(destinationPath)
                    || !Directory.Exists(destinationPath))
                {
                    destinationPath = Directory.GetCurrentDirectory();
                }
                System.Diagnostics.Debug.Assert(Directory.Exists(destinationPath));
                // "x" extracts keeping stored paths, -o takes the output folder with no space, and
                // -aoa answers overwrite prompts. True is returned as soon as the process starts.
                var p = System.Diagnostics.Process.Start(
                    new System.Diagnostics.ProcessStartInfo()
                    {
                        WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden,
                        CreateNoWindow = true,
                        UseShellExecute = false,
                        FileName = Path.Combine(Directory.GetCurrentDirectory(), ZIP),
                        Arguments = 
                            String.Format("x {0} -o{1} -aoa", QuoteFileName(sourceFileFullPath), QuoteFileName(destinationPath))
                    });
                if (wait)
                {
                    p.WaitForExit();
                }
                return true;
            }
            else
                return false;
        }

        public static bool Zip(string sourceDir, string FileDest, bool wait)
        {
            if (Directory.Exists(sourceDir))
            {
                // An existing archive is kept as FileDest.bak, replacing any older backup, so "a"
                // creates a fresh archive instead of adding to the old one.
                if (File.Exists(FileDest))
                {
                    string FileBackup = FileDest + ".bak";
                    if (File.Exists(FileBackup))
                    {
                        File.Delete(FileBackup);
                    }
                    File.Move(FileDest, FileBackup);
                }
                System.Diagnostics.Debug.Assert(!File.Exists(FileDest));
                var p = System.Diagnostics.Process.Start(
                    new System.Diagnostics.ProcessStartInfo()
                    {
                        WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden,
                        CreateNoWindow = true,
                        UseShellExecute = false,
                        FileName = Path.Combine(Directory.GetCurrentDirectory(), ZIP),
                        Arguments = String.Format("a -tzip {0} {1} ", QuoteFileName(FileDest), QuoteFileName(sourceDir))
                    });
                if (wait)
                {
                    p.WaitForExit();
                }
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Wrapping the path in double quotes lets names with spaces reach the archiver as a single
        /// argument.
        /// </summary>
        static object QuoteFileName(string file)
        {
            return String.Format("\"{0}\"", file);
        }
    }
}
