/*
 * Watches one configuration file for writes and turns each file-system change notification into a
 * ConfigurationChanged event that carries the file name. The constructor records the name and
 * wires the FileSystemWatcher's Changed handler, but the watcher only points at the file and
 * starts raising events once Start is called. Stop switches it off again. Start and Stop share a
 * reader-writer lock held in write mode, while event subscription is kept consistent by
 * compare-and-swap loops instead of that lock. Dispose releases the underlying watcher.
 */
namespace ALVATRO.Framework.Configuration
{
    using System;
    using System.IO;
    using System.Security.Permissions;
    using System.Threading;
    using ALVATRO.ToolPattern;

    /// <summary>
    /// 配置文件变化的监视器
    /// </summary>
    [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
    public class ConfigurationChangesWatcher : IDisposable
    {
        #region Fields

        /// <summary>
        /// Not readonly because Dispose sets it to null after disposing it.
        /// </summary>
        private FileSystemWatcher watcher = new FileSystemWatcher();
        private readonly ReaderWriterLockSlim lockSlim = new ReaderWriterLockSlim();

        #endregion

        #region Constructors

        /// <summary>
        /// Watches the configuration file of the current application domain.
        /// </summary>
        public ConfigurationChangesWatcher()
            : this(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile)
        {
        }

        /// <summary>
        /// 初始化 <see cref="ConfigurationChangesWatcher"/> 实例，默认监视配置文件是否修改
        /// </summary>
        /// <param name="fileName">监视的配置文件</param>
        public ConfigurationChangesWatcher(string fileName)
        {
            Requires.NotNullOrEmpty(fileName, "fileName");

            // The file has to exist when the watcher is created, so a missing file fails here
            // rather than at Start.
            if (!File.Exists(fileName))
            {
                throw ExceptionBuilder.FileNotFound(fileName);
            }

            Initialize(fileName);
        }

        #endregion

        private void Initialize(string fileName)
        {
            FileName = fileName;

            this.watcher.IncludeSubdirectories = false;
            // Only last-write changes are reported, but one save can still raise Changed more than
            // once, so subscribers may be notified several times for a single edit.
            this.watcher.NotifyFilter = NotifyFilters.LastWrite;
            this.watcher.Changed += (sender, e) =>
                 {
                     // Passes the name as given to the constructor, not the full path that Start
                     // builds from it.
                     OnConfigurationChanged(FileName);
                 };
        }

        #region Properties

        /// <summary>
        /// 配置文件
        /// </summary>
        public string FileName { get; private set; }

        #endregion

        #region Events

        private EventHandler<ConfigurationChangedEventArgs> configurationChanged;

        /// <summary>
        /// 当配置文件变化时的事件
        /// </summary>
        public event EventHandler<ConfigurationChangedEventArgs> ConfigurationChanged
        {
            add
            {
                // Lock-free subscribe: combine onto a snapshot and publish it only if no other
                // thread changed the field meanwhile. Otherwise retry with the value that thread
                // stored, so concurrent subscriptions are not lost.
                var current = configurationChanged;
                EventHandler<ConfigurationChangedEventArgs> prev;
                do
                {
                    prev = current;
                    EventHandler<ConfigurationChangedEventArgs> updated = (EventHandler<ConfigurationChangedEventArgs>)Delegate.Combine(prev, value);
                    current = Interlocked.CompareExchange(ref configurationChanged, updated, prev);
                }
                while (current != prev);
            }

            remove
            {
                // Same retry loop as add, but using Delegate.Remove. Removing a handler that is
                // not subscribed leaves the list unchanged.
                var current = configurationChanged;
                EventHandler<ConfigurationChangedEventArgs> prev;
                do
                {
                    prev = current;
                    EventHandler<ConfigurationChangedEventArgs> updated = (EventHandler<ConfigurationChangedEventArgs>)Delegate.Remove(prev, value);
                    current = Interlocked.CompareExchange(ref configurationChanged, updated, prev);
                }
                while (current != prev);
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// 开始监视
        /// </summary>
        public void Start()
        {
            if (FileName != null)
            {
                lockSlim.EnterWriteLock();
                try
                {
                    // If the watcher is already running, a second Start leaves Path and Filter as
                    // they are.
                    if (this.watcher.EnableRaisingEvents)
                        return;
                    // Relative names are resolved against the current directory first. For
                    // example, "app.config" in C:\app gives Path C:\app and Filter app.config, so
                    // only that one file is watched.
                    this.watcher.Path = Path.GetDirectoryName(Path.GetFullPath(FileName));
                    this.watcher.Filter = Path.GetFileName(FileName);
                    this.watcher.EnableRaisingEvents = true;
                }
                finally
                {
                    lockSlim.ExitWriteLock();
                }
            }
        }

        /// <summary>
        /// 停止监视
        /// </summary>
        public void Stop()
        {
            if (FileName != null)
            {
                lockSlim.EnterWriteLock();
                try
                {
                    if (this.watcher.EnableRaisingEvents)
                    {
                        this.watcher.EnableRaisingEvents = false;
                    }
                }
                finally
                {
                    lockSlim.ExitWriteLock();
                }
            }
        }

        /// <summary>
        /// 当发生配置文件改变事件时调用
        /// </summary>
        /// <param name="fileName">配置文件名称</param>
        protected virtual void OnConfigurationChanged(string fileName)
        {
            // Copying to a local means a concurrent unsubscribe that empties the field between the
            // null check and the call cannot cause a null invocation. Handlers run on the
            // watcher's notification thread.
            EventHandler<ConfigurationChangedEventArgs> handler = configurationChanged;
            if (handler != null)
            {
                handler(this, new ConfigurationChangedEventArgs(fileName));
            }
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// 释放对象使用的所有资源
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// 释放由 <see cref="ConfigurationChangesWatcher"/> 占用的非托管资源，
        /// 并可根据需要释放托管资源。
        /// </summary>
        /// <param name="disposing">若要释放托管资源和非托管资源，则为 true；若仅释放非托管资源，则为 false。</param>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing && this.watcher != null)
            {
                this.watcher.Dispose();
                // Nulling the field makes a repeated Dispose skip the watcher.
                this.watcher = null;
            }
        }

        #endregion
    }
}
