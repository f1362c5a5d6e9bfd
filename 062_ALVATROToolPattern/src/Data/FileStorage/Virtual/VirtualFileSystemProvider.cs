using System;
using System.Collections.Generic;
using System.Threading;
using System.IO;

namespace ALVATRO.ToolPattern.Data.FileStorage.Virtual
{
    /// <summary>
    /// VirtualFileSystemProvider which provides instances of the VirtualFileSytem.
    /// </summary>
    public class VirtualFileSystemProvider : IFileSystemProvider
    {
        /// <summary>
        /// Static, so every provider instance shares one cache; the mapping factory of whichever
        /// provider opens a path first is the one that instance keeps.
        /// </summary>
        private static Dictionary<string, IVirtualFileSystem> resolvedSystems = new Dictionary<string, IVirtualFileSystem>();
        private static ReaderWriterLockSlim syncObject = new ReaderWriterLockSlim();

        private IFileSystemMappingFactory fileSystemMappingFactory = null;

        /// <summary>
        /// Instantiates a new VirtualFileSystemProvider using the specified mapping factory
        /// </summary>
        /// <param name="fileSystemMappingFactory"></param>
        public VirtualFileSystemProvider(IFileSystemMappingFactory fileSystemMappingFactory)
        {
            Requires.NotNull(fileSystemMappingFactory, "fileSystemMappingFactory");

            this.fileSystemMappingFactory = fileSystemMappingFactory;
        }

        /// <summary>
        /// Resolves a instance of the IFileSystemProvider for the specified path.
        /// The same instance will be returned for the same path as long as it is kept open!
        /// </summary>
        /// <param name="path">Uri which specifies the underlying file system</param>
        /// <param name="operationsProvider">Operation provider for this filesystem instance</param>
        /// <returns>A valid IFileSystem instance</returns>
        public IFileSystem GetFileSystem(Uri path, IOperationsProvider operationsProvider)
        {
            Requires.NotNull(path, "path");
            Requires.NotNull(operationsProvider, "operationsProvider");

            // Full path without a trailing backslash is the cache key; the dictionary compares
            // keys case-sensitively, so paths differing only in case get separate instances.
            string canonicalPath = Path.GetFullPath(path.LocalPath).TrimEnd('\\');

            syncObject.EnterReadLock();
            try
            {
                if (resolvedSystems.ContainsKey(canonicalPath))
                {
                    return resolvedSystems[canonicalPath];
                }
            }
            finally
            {
                syncObject.ExitReadLock();
            }      

            syncObject.EnterWriteLock();
            try
            {
                // Checked again under the write lock because another thread may have added the
                // path between releasing the read lock and entering here.
                if (resolvedSystems.ContainsKey(canonicalPath))
                {
                    return resolvedSystems[canonicalPath];
                }

                // A cached instance ignores the operations provider passed by later callers.
                var newSystem = new VirtualFileSystem(canonicalPath, operationsProvider, fileSystemMappingFactory);

                // Subscribed before caching, so disposing the instance removes its entry.
                newSystem.Diposed += OnFileSystemDisposed;
                resolvedSystems.Add(canonicalPath, newSystem);

                return newSystem;
            }
            finally
            {
                syncObject.ExitWriteLock();
            }
        }

        private void OnFileSystemDisposed(object sender, EventArgs e)
        {
            syncObject.EnterWriteLock();
            try
            {
                var system = (VirtualFileSystem)sender;
                system.Diposed -= OnFileSystemDisposed;

                // The lookup uses system.Path, which must equal the key used when the instance was
                // added.
                if (resolvedSystems.ContainsKey(system.Path))
                {
                    resolvedSystems.Remove(system.Path);
                }
            }
            finally
            {
                syncObject.ExitWriteLock();
            }
        }
    }
}
