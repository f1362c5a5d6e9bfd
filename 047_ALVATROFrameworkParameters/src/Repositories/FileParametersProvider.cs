using System;
using System.IO;
using System.Threading;
using System.Xml;
using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.Hosting;

namespace ALVATRO.Framework.Parameters.Repositories
{
	/// <summary>
	/// Implementation of <seealso cref="IParametersProvider" /> that stores parameters values in a file.
	/// </summary>
	public class FileParametersProvider : XmlParametersProviderBase, IDisposable
	{
		/// <summary>
		/// Default file name of parameters values file.
		/// </summary>
		public const string ParametersFileName = "ParametersStorage.xml";

		private readonly string fileName;
		private readonly Mutex mutex;
		private readonly IDisposable release;

		/// <summary>
		/// Gets the file name used for storage.
		/// </summary>
		/// <value>The file name used for storing parameter values.</value>
		public string FileName
		{
			get { return this.fileName; }
		}

		/// <summary>
		/// Initializes a new instance of the FileParametersProvider class.
		/// </summary>
		/// <param name="environment">The environment where the file is stored.  Uses ParametersFileName as the file name.</param>
		public FileParametersProvider(IEnvironment environment) : this(Path.Combine(environment.CommonApplicationDataPath, ParametersFileName))
		{
		}

        /// <summary>
		/// Initializes a new instance of the FileParametersProvider class.
        /// </summary>
        /// <param name="path">The path to the storage.</param>
        /// <param name="fileName">The file name.</param>
        public FileParametersProvider(string path, string fileName) : this(Path.Combine(path, fileName))
        {
        }

		/// <summary>
		/// Initializes a new instance of the FileParametersProvider class.
		/// </summary>
		/// <param name="fileName">The file in which the parameters are to be stored</param>
		public FileParametersProvider(string fileName)
		{
			Requires.NotNullOrEmpty(fileName, "fileName");

			this.fileName = fileName;

			// A named mutex is shared by every process that opens the same path string, which
			// serializes access to the file across processes.
			this.mutex = new Mutex(false, GenerateMutexName(fileName));

			this.release = new MutexRelease(this.mutex);

			// Loads or creates the file while holding the mutex, so two processes cannot both
			// create it at the same time.
			this.InitializeCore();
		}

		private static string GenerateMutexName(string fileName)
		{
			// Separators are replaced because a backslash in a mutex name is read as a kernel
			// namespace prefix. Different spellings of one path still get different mutexes.
			return fileName.Replace(Path.DirectorySeparatorChar, '_').Replace(Path.AltDirectorySeparatorChar, '_');
		}

		private void InitializeCore()
		{
			using (this.Lock())
			{
				this.Initialize();
			}
		}

		/// <summary>
		/// Initializes the XmlDocument to read from and write values to.
		/// </summary>
		/// <param name="parametersXml">The document to change.</param>
		protected override void InitializeParameterXmlDocument(XmlDocument parametersXml)
		{
			if (File.Exists(this.fileName))
			{
				parametersXml.Load(this.fileName);
			}
			else
			{
				// Creates the directory and an empty file before the XML root is saved.
				CreateFile(this.fileName);

				parametersXml.AppendChild(parametersXml.CreateElement("parametersValues"));

				parametersXml.Save(this.fileName);
			}
		}

		/// <summary>
		/// Called internally to save the <see cref="T:System.Xml.XmlDocument"/>.
		/// </summary>
		/// <param name="parametersXml">The document to save.</param>
		protected override void SaveParameters(XmlDocument parametersXml)
		{
			// Only the save takes the lock, and the document is not reloaded first, so a
			// concurrent writer's changes on disk are overwritten.
			using (this.Lock())
			{
				parametersXml.Save(this.fileName);
			}
		}

		private void CreateFile(string fileName)
		{
			string directoryName = Path.GetDirectoryName(fileName);
			if (!string.IsNullOrEmpty(directoryName) && !Directory.Exists(directoryName))
			{
				Directory.CreateDirectory(directoryName);
			}

			if (!File.Exists(fileName))
			{
				File.Create(fileName).Close();
			}
		}

		private IDisposable Lock()
		{
			// Blocks indefinitely. An AbandonedMutexException from a process that died while
			// holding the mutex is not handled.
			this.mutex.WaitOne();
			// The same release struct is reused; each Lock must be paired with exactly one
			// Dispose, which the using blocks ensure.
			return this.release;
		}



		/// <summary>
		/// Releases all resources used by this <see cref="FileParametersProvider"/>.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
		}

		/// <summary>
		/// Releases the resources used by the <see cref="FileParametersProvider"/>.
		/// </summary>
		/// <param name="disposing">true to release managed resources.</param>
		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Disposes the mutex handle without releasing ownership; this is only valid when
				// no Lock is outstanding.
				mutex.Dispose();
			}
		}

		private struct MutexRelease : IDisposable
		{
			private readonly Mutex mutex;

			internal MutexRelease(Mutex mutex)
			{
				this.mutex = mutex;
			}

            public void Dispose()
			{
				// ReleaseMutex throws if the calling thread does not own the mutex, so dispose
				// must run on the thread that locked it.
				mutex.ReleaseMutex();
			}
		}
	}
}
