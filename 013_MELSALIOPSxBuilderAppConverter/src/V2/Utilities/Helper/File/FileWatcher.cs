using System;
using System.IO;
using System.Threading;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Application;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Helper.File
{
    public class FileWatcher
    {
        private FileSystemWatcher _fsw;
        private string            _path;
        private string            _file;
        private Action<string>    _modif;

        bool _isStarted = false;

        object _lock = new object();

        public FileWatcher(string path, string fileorfilter, Action<string> onModif)
        {
            _file = fileorfilter; // File or filter
            _path = path;
            _modif = onModif;
            // Monitoring starts from the constructor. The FileSystemWatcher constructor throws if
            // the path does not exist.
            this.StartMonitoring();
        }

        public void StopMonitoring()
        {
            // Does nothing if monitoring was never started or was already stopped.
            if (_isStarted && _fsw != null)
            {
                lock (_lock)
                {
                    // Assignation du watcher
                    _fsw.EnableRaisingEvents = false;

                    _isStarted = false;
                    _fsw.Dispose();
                    // Cleared so the event handlers, which test _fsw, stop invoking the callback.
                    _fsw = null;
                }
            }
        }

        public void StartMonitoring()
        {
            // Si première fois
            if (!_isStarted)
            {
                // A new watcher is created each time, so StartMonitoring after StopMonitoring
                // resumes watching.
                lock (_lock)
                {
                    // Création du file watcher if first time
                    _fsw = new FileSystemWatcher(_path, _file);

                    // Redéfini les évenements de modifications du watcher
                    _fsw.Created += new FileSystemEventHandler(OnDirChanged);
                    _fsw.Changed += new FileSystemEventHandler(OnDirChanged);
                    _fsw.Deleted += new FileSystemEventHandler(OnDirChanged);
                    // Renames go to a separate handler because they use RenamedEventArgs. The
                    // callback receives the new path.
                    _fsw.Renamed += new RenamedEventHandler(OnRename);

                    // Accepte la lecture des sous répertoires
                    _fsw.IncludeSubdirectories = true;

                    // Assignation du watcher
                    _fsw.EnableRaisingEvents = true;

                    _isStarted = true;
                }
            }
        }

        /// <summary>
        /// The 100 ms sleep runs on the watcher's callback thread before the callback. It gives the
        /// writer time to release the file.
        /// </summary>
        private void OnDirChanged(object source, FileSystemEventArgs e)
        {
            // Attend 100ms pour avoir le fichier accessible après modif...
            Thread.Sleep(100);

            if (_fsw != null)
            {
                lock (_lock)
                {
                    // Stoppe le Watcher
                    // Mandatory in async mode
                    // Sometimes the following delegate is executed twice
                    try
                    {
                        // Stop file system watching
                        var fsw = _fsw;
                        // Events are disabled while the callback runs so that duplicate
                        // notifications, or writes made by the callback, do not invoke it again.
                        // They are re-enabled afterwards.
                        fsw.EnableRaisingEvents = false;

                        // Invoke callback
                        try
                        {
                            _modif(e.FullPath);
                        }
                        catch (Exception oException)
                        {
                            // Only the message is logged, and the watcher is still re-enabled
                            // after a failing callback.
                            ApplicationContext.Logger.Error(oException.Message);
                        }

                        // Restart file system watcher
                        fsw.EnableRaisingEvents = true;
                    }
                    catch
                    {
                    }
                }
            }
        }

        private void OnRename(object sender, RenamedEventArgs e)
        {
            // Attend 100ms pour avoir le fichier accessible après modif...
            Thread.Sleep(100);

            if (_fsw != null)
            {
                lock (_lock)
                {
                    // Stoppe le Watcher
                    var fsw = _fsw;
                    // Checked again under the lock because StopMonitoring may have cleared the
                    // watcher after the check above.
                    if (fsw == null)
                        return;
                    fsw.EnableRaisingEvents = false;

                    // Invoke callback
                    try
                    {
                        _modif(e.FullPath);
                    }
                    catch (Exception oException)
                    {
                        ApplicationContext.Logger.Error(oException.Message);
                    }

                    // Redémarre le Watcher
                    fsw.EnableRaisingEvents = true;
                }
            }
        }
    }
}
