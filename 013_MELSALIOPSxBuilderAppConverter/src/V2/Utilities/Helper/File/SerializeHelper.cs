/*
 * Reads and writes objects of type T as XML files, and runs the external archiver named by ZIP to
 * pack a folder into a zip or to extract an archive. Load and Save turn every failure into a null
 * or false result instead of throwing. Zip and Unzip start the archiver from the current working
 * directory and report only whether the process was launched, waiting for it to finish if asked.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Helper.File
{
    /// <summary>
    /// T needs a parameterless constructor because Load creates one with new T() before
    /// deserializing.
    /// </summary>
    public static class SerializeHelper<T> where T : class, new()
    {
        #region Data Members
        /// <summary>
        /// The archiver executable, looked up in the current working directory, not in the install
        /// folder.
        /// </summary>
        public const string ZIP = "7za.exe";
        #endregion

        #region Methods

        /// <summary>
        /// Returns null for a missing file or for any read or deserialization failure. Debug.Fail
        /// reports the failure, with the inner exception's message when there is one, in debug
        /// builds only.
        /// </summary>
        public static T Load(string path)
        {
            if (!System.IO.File.Exists(path))
            {
                return null;
            }
            T obj = new T();
            try
            {
                XmlSerializer xmlSerializer = null;
                xmlSerializer = new XmlSerializer(typeof(T));
                using (XmlReader reader = XmlReader.Create(path))
                {
                    obj = (T)xmlSerializer.Deserialize(reader);
                }
            }
            catch (Exception ex)
            {
                Debug.Fail(string.Format("Unable to deserialize '{0}'", path), (ex.InnerException != null) ? (ex.InnerException.Message) : ex.Message);
                return null;
            }
            return obj;
        }

        /// <summary>
        /// Writes indented XML and creates the parent folder if needed; an existing file at path is
        /// overwritten. Returns false for a null object or any exception, and true otherwise.
        /// </summary>
        public static bool Save(T obj, string path)
        {
            if (obj == null) return false;
            try
            {
                var fileInfo = new FileInfo(path);

                if (!Directory.Exists(fileInfo.DirectoryName))
                    Directory.CreateDirectory(fileInfo.DirectoryName);

                XmlSerializer serializer = new XmlSerializer(typeof(T));
                using (XmlWriter writer = XmlWriter.Create(path, new XmlWriterSettings { Indent = true }))
                {
                    serializer.Serialize(writer, obj);
                }
            }
            catch
            {
                return false;
            }
            return true;
        }



        public static bool Unzip(string sourceFileFullPath, string destinationPath, bool wait)
        {
            if (System.IO.File.Exists(sourceFileFullPath))
            {
                // Returns true once the process has started, not when extraction succeeded;
                // without wait the archiver may still be running. A missing destination is created.
                if (!string.IsNullOrEmpty(destinationPath) && !Directory.Exists(destinationPath))
                    Directory.CreateDirectory(destinationPath);
                // An empty destination, or one that still doesn't exist, falls back to the current
                // working directory.
                if (string.IsNullOrEmpty(destinationPath) || !Directory.Exists(destinationPath))
                {
                    destinationPath = Directory.GetCurrentDirectory();
                }

                Debug.Assert(Directory.Exists(destinationPath));
                // x extracts with folder structure, -o sets the output folder and -aoa overwrites
                // existing files without asking. Both paths are quoted so that spaces survive.
                var process = Process.Start(new ProcessStartInfo
                {
                    WindowStyle = ProcessWindowStyle.Hidden,
                    CreateNoWindow = true,
                    UseShellExecute = false,
                    FileName = Path.Combine(Directory.GetCurrentDirectory(), ZIP),
                    Arguments = string.Format("x {0} -o{1} -aoa", QuoteFileName(sourceFileFullPath), QuoteFileName(destinationPath))
                });

                if (wait)
                {
                    process.WaitForExit();
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// An existing archive at FileDest is first moved to FileDest.bak, replacing any earlier
        /// backup, so the archiver always creates a new file rather than adding to an old one. A
        /// missing source folder returns false without touching FileDest. Otherwise the result is
        /// true once the process starts.
        /// </summary>
        public static bool Zip(string sourceDir, string FileDest, bool wait)
        {
            if (Directory.Exists(sourceDir))
            {
                if (System.IO.File.Exists(FileDest))
                {
                    var saveFile = FileDest + ".bak";
                    if (System.IO.File.Exists(saveFile))
                    {
                        System.IO.File.Delete(saveFile);
                    }

                    System.IO.File.Move(FileDest, saveFile);
                }

                Debug.Assert(!System.IO.File.Exists(FileDest));
                // a -tzip adds the source folder to an archive in zip format.
                var process = Process.Start(new ProcessStartInfo
                {
                    WindowStyle = ProcessWindowStyle.Hidden,
                    CreateNoWindow = true,
                    UseShellExecute = false,
                    FileName = Path.Combine(Directory.GetCurrentDirectory(), ZIP),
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



        /// <summary>
        /// Wraps a path in double quotes for the command line. It returns object because its only
        /// use is as a string.Format argument.
        /// </summary>
        private static object QuoteFileName(string file)
        {
            return string.Format("\"{0}\"", file);
        }

        #endregion
    }
}
