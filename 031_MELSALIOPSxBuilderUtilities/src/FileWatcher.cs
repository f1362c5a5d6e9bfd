/*
 * Watches a path, including its subdirectories, for created, changed, deleted and renamed entries
 * matching a file name or filter, and passes each affected full path to a callback. Monitoring
 * starts in the constructor. StopMonitoring disposes the FileSystemWatcher and StartMonitoring
 * builds a new one, both guarded by _isStarted and the shared _lock. Each handler waits briefly,
 * then under the same lock turns event raising off, runs the callback, logs any exception it
 * throws and turns raising back on. Callbacks therefore never overlap, and changes made while a
 * callback runs are not reported.
 */
using System;
using System.IO;
using System.Threading;
using MELSALIO.Common.Utilities;
using MELSALIO.Common.Interface.Application;

namespace MELSALIO.PSxBuilder.Utilities
{
    public class FileWatcher
    {
        private FileSystemWatcher _fsw;
        private string _path;
        private string _file;
        private Action<string> _modif;
        private  object _lock = new object();
        private bool _isStarted = false;    

        /// <summary>
        /// Monitoring starts immediately, so the path must name an existing directory or
        /// FileSystemWatcher throws here.
        /// </summary>
        public FileWatcher(string path, string fileorfilter, Action<string> onModif)
        {
            _file = fileorfilter;
            _path = path;
            _modif = onModif;
            StartMonitoring();
        }

        public void StopMonitoring()
        {
            if (_isStarted && _fsw != null)
            {
                lock (_lock)
                {
                    _fsw.EnableRaisingEvents = false;
                    _isStarted = false;
                    _fsw.Dispose();
                    // Clearing the field lets the handlers' null checks skip events that were
                    // already queued before stopping.
                    _fsw = null;
                }               
            }
        }

        public void StartMonitoring()
        {
            if (!_isStarted)
            {
                lock (_lock)
                {
                    _fsw = new FileSystemWatcher(_path, _file);
                    _fsw.Created += new FileSystemEventHandler(OnDirChanged);
                    _fsw.Changed += new FileSystemEventHandler(OnDirChanged);
                    _fsw.Deleted += new FileSystemEventHandler(OnDirChanged);
                    _fsw.Renamed += new RenamedEventHandler(OnRename);
                    _fsw.IncludeSubdirectories = true;
                    _fsw.EnableRaisingEvents = true;
                    _isStarted = true;
                }
            }
        }

        private void OnDirChanged(Object source, FileSystemEventArgs e)
        {
            Thread.Sleep(100);                      // Some Problems with file not acessible, and we have a thread with two/three copies of data

            if (_fsw != null)
            {
                lock (_lock)
                {
                    try
                    {
                        // If StopMonitoring ran between the unlocked null check and taking the
                        // lock, the field is null here and the resulting exception is swallowed by
                        // the outer catch.
                        var fswLocal = _fsw;
                        fswLocal.EnableRaisingEvents = false;
                        try
                        {
                            _modif(e.FullPath);
                        }
                        catch (Exception ex)
                        {
                            ApplicationContext.Logger.Error(ex.Message);
                        }
                        fswLocal.EnableRaisingEvents = true;
                    }
                    catch
                    {
                        ;
                    }
                }
            }
        }

        private void OnRename(object sender, RenamedEventArgs e)
        {
            Thread.Sleep(100);                      // Some Problems with file not acessible, and we have a thread with two/three copies of data

            if (_fsw != null)
            {
                lock (_lock)
                {
                    // Re-read under the lock because StopMonitoring may have cleared the field
                    // after the unlocked check at entry.
                    var fswLocal = _fsw;
                    if (fswLocal == null)
                        return;

                    fswLocal.EnableRaisingEvents = false;
                    try
                    {
                        _modif(e.FullPath);
                    }
                    catch (Exception ex)
                    {
                        ApplicationContext.Logger.Error(ex.Message);
                    }
                    fswLocal.EnableRaisingEvents = true;
                }
            }
        }
    }
}
