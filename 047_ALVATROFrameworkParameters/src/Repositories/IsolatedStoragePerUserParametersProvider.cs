/*
 * Keeps parameter values in an XML file in isolated storage scoped to the current user and to the
 * entry assembly, or to the executing assembly when there is no entry assembly. Loading at
 * construction and every save run under a named mutex built from the file name, which excludes
 * other threads and processes. The store is opened only for the duration of each locked operation
 * and disposed at its end. Each save first copies the current file into a temporary folder. A load
 * that finds malformed XML restores that copy, and falls back to an empty parametersValues root
 * when the copy is malformed too.
 */
using System;
using System.IO;
using System.IO.IsolatedStorage;
using System.Reflection;
using System.Security.Policy;
using System.Threading;
using System.Xml;
using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.Logging;

namespace ALVATRO.Framework.Parameters.Repositories
{
    /// <summary>
    /// Parameters provider that gets its parameter definitions from values
    /// found in an XML-file saved in isolated storage.
    /// </summary>
    public class IsolatedStoragePerUserParametersProvider : XmlParametersProviderBase, IDisposable
    {
        private const string ParametersFileName = "ParametersStorage.xml";
        private const string TemperoryDirectoryName = "ALVATRO_temp";

        /// <summary>
        /// Set only while InitializeCore or SaveParameters holds the lock;
        /// InitializeParameterXmlDocument and the load helpers need it to be open.
        /// </summary>
        private IsolatedStorageFile file;
        private readonly string fileName;
        private readonly Mutex mutex;
        /// <summary>
        /// One boxed MutexRelease reused by every Lock call; disposing it releases the mutex.
        /// </summary>
        private readonly IDisposable release;

        /// <summary>
        /// Initializes a new instance of the <see cref="IsolatedStoragePerUserParametersProvider"/> class.
        /// </summary>
        public IsolatedStoragePerUserParametersProvider()
            : this(ParametersFileName)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="IsolatedStoragePerUserParametersProvider"/> class.
        /// </summary>
        /// <param name="fileName">Name of the file where to look for parameter service values to load.</param>
        public IsolatedStoragePerUserParametersProvider(string fileName)
        {
            Requires.NotNullOrEmpty(fileName, "fileName");

            this.fileName = fileName;
            // Starts unowned; ownership is taken only inside Lock for each load or save.
            this.mutex = new Mutex(false, GenerateMutexName(fileName));
            this.release = new MutexRelease(this.mutex);

            InitializeCore();
        }

        private static string GenerateMutexName(string fileName)
        {
            // Backslashes are reserved in Windows mutex names, so both separator kinds become
            // underscores: "users\Params.xml" turns into "users_Params.xml". The per-machine
            // provider builds names identically, so both providers lock on one mutex for the same
            // file name.
            return fileName.Replace(Path.DirectorySeparatorChar, '_').Replace(Path.AltDirectorySeparatorChar, '_');
        }

        private void InitializeCore()
        {
            using (Lock())
            {
                this.file = IsolatedStorageFile.GetStore(IsolatedStorageScope.User | IsolatedStorageScope.Assembly, null, new Url((Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly()).CodeBase));
                // SaveParameters copies its backup into this folder, so the folder is created up
                // front.
                if (!this.file.DirectoryExists(TemperoryDirectoryName))
                    this.file.CreateDirectory(TemperoryDirectoryName);

                // The base Initialize calls back into InitializeParameterXmlDocument while the
                // store opened above is still available.
                Initialize();

                this.file.Dispose();
                this.file = null;
            }
        }

        /// <summary>
        /// Initializes the parameter XML document by loading the data from the isolated storage.
        /// </summary>
        /// <param name="parametersXml">The parameter XML document.</param>
        protected override void InitializeParameterXmlDocument(XmlDocument parametersXml)
        {
            // An absent file is created empty; a present but malformed file triggers recovery from
            // the backup.
            if (this.file.FileExists(this.fileName))
                try
                {
                    LoadParameters(parametersXml);
                }
                catch (XmlException)
                {
                    LoadLastSavedGoodConfiguration(parametersXml);
                }
            else
                LoadDefaultParameters(parametersXml);
        }

        private void LoadDefaultParameters(XmlDocument parametersXml)
        {
            try
            {
                // Create makes the file, or empties it, and saves the bare root immediately, so
                // the store stays readable. Errors other than XmlException are not caught.
                using (Stream stream = GetFileStream(this.file, this.fileName, FileMode.Create))
                {
                    parametersXml.AppendChild(parametersXml.CreateElement("parametersValues"));
                    parametersXml.Save(stream);
                }
            }
            catch (XmlException e)
            {
                Logger.Error(LogConstants.LogSource, 5u, Messages.IsolatedStorageErrorSaving, string.Empty, e);
            }
        }

        private void LoadParameters(XmlDocument parametersXml)
        {
            try
            {
                using (Stream stream = GetFileStream(this.file, this.fileName, FileMode.Open))
                    parametersXml.Load(stream);
            }
            catch (XmlException e)
            {
                Logger.Error(LogConstants.LogSource, 5u, Messages.IsolatedStorageErrorLoading, string.Empty, e);
                // Rethrowing lets InitializeParameterXmlDocument switch to recovery after the
                // error is logged.
                throw;
            }
        }

        private void LoadLastSavedGoodConfiguration(XmlDocument parametersXml)
        {
            if (this.file.DirectoryExists(TemperoryDirectoryName)
                && this.file.FileExists(TemperoryDirectoryName + "//" + this.fileName))
            {
                Logger.Warning(LogConstants.LogSource, 5u, Messages.IsolatedStorageLoadingLast, string.Empty);

                // Copying the backup over the bad file means a successful reload also leaves a
                // valid file on disk.
                this.file.CopyFile(TemperoryDirectoryName + "//" + this.fileName, this.fileName, true);
                try
                {
                    LoadParameters(parametersXml);
                }
                catch (XmlException)
                {
                    Logger.Warning(LogConstants.LogSource, 5u, Messages.IsolatedStorageLoadingDefault, string.Empty);
                    // When the backup is unreadable as well, both files are deleted and an empty
                    // document takes their place.
                    this.file.DeleteFile(this.fileName);
                    this.file.DeleteFile(TemperoryDirectoryName + "//" + fileName);
                    LoadDefaultParameters(parametersXml);
                }
            }
            else
            {
                Logger.Warning(LogConstants.LogSource, 5u, Messages.IsolatedStorageLoadingDefault, string.Empty);
                // No backup to fall back on, so the malformed file is deleted and replaced with an
                // empty root.
                this.file.DeleteFile(this.fileName);
                LoadDefaultParameters(parametersXml);
            }
        }

        private Stream GetFileStream(IsolatedStorageFile storage, string file, FileMode mode)
        {
            return new IsolatedStorageFileStream(file, mode, storage);
        }

        /// <summary>
        /// Persists the XML representation of the parameter storage.
        /// </summary>
        /// <param name="parametersXml">The default parameters XML.</param>
        protected override void SaveParameters(XmlDocument parametersXml)
        {
            using (Lock())
            {
                this.file = IsolatedStorageFile.GetStore(IsolatedStorageScope.User | IsolatedStorageScope.Assembly, null, new Url((Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly()).CodeBase));

                // A copy of the last known configuration working. If something goes wrong the Workbench will boot on the last consistent configuration
                this.file.CopyFile(this.fileName, TemperoryDirectoryName + "//" + this.fileName, true);
                // Truncate discards the old contents before writing, which is why the backup copy
                // has to come first.
                using (Stream stream = GetFileStream(this.file, this.fileName, FileMode.Truncate))
                {
                    try
                    {
                        parametersXml.Save(stream);
                    }
                    catch (XmlException e)
                    {
                        Logger.Error(LogConstants.LogSource, 5u, Messages.IsolatedStorageErrorSaving, string.Empty, e);
                        Logger.Warning(LogConstants.LogSource, 5u, Messages.IsolatedStorageReverting, string.Empty);
                        // A failed serialization restores the backup over the half-written file.
                        this.file.CopyFile(TemperoryDirectoryName + "//" + this.fileName, this.fileName, true);
                    }
                }

                this.file.Dispose();
                this.file = null;
            }
        }

        private IDisposable Lock()
        {
            // Blocks indefinitely until the mutex is free.
            this.mutex.WaitOne();
            return this.release;
        }

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Releases only the mutex; each operation already disposes the isolated store when it
            // ends.
            if (disposing)
                this.mutex.Dispose();
        }

        /// <summary>
        /// Kept boxed in the release field so that Lock returns the same instance each time;
        /// ReleaseMutex has to run on the same thread that called WaitOne.
        /// </summary>
        private struct MutexRelease : IDisposable
        {
            private readonly Mutex mutex;

            internal MutexRelease(Mutex mutex)
            {
                this.mutex = mutex;
            }

            public void Dispose()
            {
                this.mutex.ReleaseMutex();
            }
        }
    }
}
