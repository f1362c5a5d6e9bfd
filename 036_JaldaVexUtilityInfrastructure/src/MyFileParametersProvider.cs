/*
 * Stores parameter values in one XML file whose path is built from a directory and a file name.
 * The XML document is read from that file, or, if the file is absent, the directory, the file and
 * an empty parametersValues root are created and saved first. Each save writes the whole document
 * back to the same file while holding a named mutex, so instances that use that name take turns
 * writing. Disposing the provider releases the mutex handle.
 */
namespace JaldaVex.Utility.Infrastructure
{
    using System;
    using System.IO;
    using System.Threading;
    using System.Xml;

    using ALVATRO.Framework.Parameters.DomainModel;
    using ALVATRO.Framework.Parameters.Repositories;
    using ALVATRO.ToolPattern;
    using ALVATRO.ToolPattern.Hosting;
    using ALVATRO.ToolPattern.Logging;
	
	public class MyFileParametersProvider : XmlParametersProviderBase, IDisposable
	{
        /// <summary>
        /// Set once Dispose(bool) has run, so any later call skips cleanup.
        /// </summary>
        private bool _disposed;

        /// <summary>
        /// Mutex for file access
        /// </summary>
        private Mutex myMutex;

	    public string StoragePath
	    {
	        get
	        {
	            return _storagePath;
	        }
	        set
	        {
	            _storagePath = value;
	        }
	    }

	    /// <summary>
		/// Initializes a new instance of the MyFileParametersProvider class.
		/// </summary>
		/// <param name="environment">
		/// The hosting environment whose common application data path holds the parameter storage file.
		/// </param>
		public MyFileParametersProvider(IEnvironment environment)
            : this(environment.CommonApplicationDataPath, FileParametersProvider.ParametersFileName)
		{
		    myMutex = new Mutex(false, "ParameterStorageMutex");
            _disposed = false;
		}

        private string _fileName = string.Empty;
	    private string _storagePath = string.Empty;
		public MyFileParametersProvider(string Path, string fileName)
		{
			Requires.NotNullOrEmpty(fileName, "fileName");

		    myMutex = new Mutex(false, "ParameterStorageMutex");

            // Path.Combine returns fileName alone when it is rooted; for example,
            // Combine("C:\\data", "C:\\p.xml") gives "C:\\p.xml".
            _fileName = System.IO.Path.Combine(Path, fileName);

			Initialize();
		}
       
		#region XmlParamteresProviderBase

		protected override void InitializeParameterXmlDocument(XmlDocument parametersXml)
		{
			if (File.Exists(_fileName))
			{
				parametersXml.Load(_fileName);
				return;
			}

		    // Creating the directory and file first lets the following Save write to a folder that
		    // may not have existed yet.
		    CreateFileIfMissing(_fileName);
            parametersXml.AppendChild(parametersXml.CreateElement("parametersValues"));
			parametersXml.Save(_fileName);
		}

		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Exception is rethrown")]
		protected override void SaveParameters(XmlDocument parametersXml)
		{
            bool owned = false;
            try
            {
                // Waits at most 10 seconds. The owned flag records whether this thread acquired
                // the mutex, so the finally block releases only what it holds, because
                // ReleaseMutex on an unowned mutex throws.
                owned = myMutex.WaitOne(10000);
                parametersXml.Save(_fileName);
            }
            catch (Exception ex)
            {
                // The exception is logged with id 5 and passed on to the caller.
                Logger.Error(
                    LogConstants.LogSource,
                    5,
                    "Error while opening mutex for serialization",
                    string.Empty,
                    ex);
                throw;
            }
			finally
            {
                if (owned)
                {
                    myMutex.ReleaseMutex();
                }
            }
        }

	    #endregion
		
		private void CreateFileIfMissing(string fileName)
		    {
		        string directoryName = Path.GetDirectoryName(fileName);

                // A bare file name yields an empty directory, which means the current directory,
                // so nothing is created.
                if (! string.IsNullOrEmpty(directoryName))
                {
                    if (!Directory.Exists(directoryName))
                        Directory.CreateDirectory(directoryName);
                }

                if (!File.Exists(fileName))
		        {
                    // File.Create returns an open stream; closing it at once frees the handle so a
                    // later Save can open the file.
                    File.Create(fileName).Close();
		        }
           }

        /// <summary>
        /// Delegates unchanged to the base implementation.
        /// </summary>
        public Value GetValue(Parameter parameter, ScopeBase scope, ValueId valueId)
        {
            return base.GetValue(parameter, scope, valueId);
        }

	    public void SetValue(Value value)
	    {
            base.SetValue(value);
	    }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    if (myMutex != null)
                        myMutex.Dispose();
                }
                // Cleared in both branches so the field no longer references the handle after the
                // first call.
                myMutex = null;

                //// Note disposing has been done.
                _disposed = true;
            }
        }
    }
}
