using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.ComponentModel;
using ALVATRO.ToolPattern.Data.FileStorage.Filters;

namespace ALVATRO.ToolPattern.Data.FileStorage {
    /// <summary>
    ///     An abstract base of a <see cref="IFileSystem" />.
    /// </summary>
    public abstract class FileSystemBase: DisposableBase, IFileSystem {
        /// <summary>
        /// Constructs a new instance of <see cref="FileSystemBase"/> class.
        /// </summary>
        /// <param name="path">The root path of the <see cref="FileSystemBase"/>.</param>
        /// <param name="operationsProvider">The <see cref="IOperationsProvider"/> that should be used.</param>
        protected FileSystemBase(string path, IOperationsProvider operationsProvider) {
            // The path is normalised before it is stored, and the provider is configured last so
            // it sees a fully set root path.
            Requires.NotNullOrEmpty(path, "path");
            Requires.NotNull(operationsProvider, "operationsProvider");
            this.OperationsProvider = operationsProvider;
            this._path = GetNormalizedPath(path);
            // Called from the base constructor before derived constructors run, so derived fields
            // are not yet set when the provider sees this instance.
            operationsProvider.Configure(this);
        }

        /// <summary>
        /// The actual filesystem root directory instance.
        /// </summary>
        public abstract IDirectory Root { get; }

        #region IFileSystem Members

        /// <summary>
        /// The path for the file system that starts a new "file system boundary".
        /// (ie. all paths inside the file system which do not have a scheme will be interpred as pointing to the local file system).
        /// </summary>
        public virtual string Path {
            get { return this._path; }
        }

        /// <summary>
        /// The <see cref="IOperationsProvider"/> that is responsible for the file and file system operations.
        /// </summary>
        public IOperationsProvider OperationsProvider { get; private set; }

        /// <summary>
        ///     Persist local changes.
        /// </summary>
        public abstract void Persist();

        /// <summary>
        ///     Resolves a file specified by the <paramref name="path" />
        ///     and provides access to file system methods through a dynamic object.
        /// </summary>
        /// <param name="path">
        ///     The file path, which can either be absolute on hard disk,
        ///     absolut in the virtual file system or relativ to the current file.
        /// </param>
        /// <returns>The resolved file if the path is pointing to a valid file within the file system; otherwise, an exception will be raised.</returns>
        public abstract IFile ResolveFileByPath(string path);

        /// <summary>
        ///     Resolves a directory specified by the <paramref name="path" />
        ///     and provides access to file system methods through a dynamic object.
        /// </summary>
        /// <param name="path">
        ///     The file path, which can either be absolute on hard disk,
        ///     absolut in the virtual file system or relativ to the current file.
        /// </param>
        /// <returns>The resolved directory if the path is pointing to a valid directory within the file system; otherwise, an exception will be raised.</returns>
        public abstract IDirectory ResolveDirectoryByPath(string path);

        /// <summary>
        /// The current filter of the file system instance which is build based on the <see cref="RegisterFilter"/> calls.
        /// </summary>
        internal IFilter<IFileSystemElement> Filter {
            get { return this._filter; }
        }

        /// <summary>
        ///     Registers a new <paramref name="filter" /> to be used while reading the file system structure.
        /// </summary>
        /// <param name="filter">The filter to be used.</param>
        /// <returns>True, if the filter was added; False, otherwise.</returns>
        public bool RegisterFilter(IFilter<IFileSystemElement> filter) {
            this.filterLock.EnterWriteLock();

            try {
                // Duplicate registration of the same filter instance is refused rather than
                // combined twice.
                if (this.registeredFilters.Contains(filter)) {
                    return false;
                }

                this.registeredFilters.Add(filter);
                // The combined filter is rebuilt after every change, so readers always see a
                // complete chain swapped in at once.
                this._filter = CreateFilterFrom(this.registeredFilters);

                return true;
            } finally {
                this.filterLock.ExitWriteLock();
            }

        }

        /// <summary>
        ///     Unregisters the specified instance of <paramref name="filter" />.
        /// </summary>
        /// <param name="filter">The filter to unregister from the file system.</param>
        /// <returns>True, if the filter was removed; False, otherwise.</returns>
        public bool UnregisterFilter(IFilter<IFileSystemElement> filter) {
            this.filterLock.EnterWriteLock();

            try {
                if (!this.registeredFilters.Contains(filter)) {
                    return false;
                }

                // Removal uses List equality, so only the first equal filter is removed.
                this.registeredFilters.Remove(filter);
                this._filter = CreateFilterFrom(this.registeredFilters);

                return true;
            } finally {
                this.filterLock.ExitWriteLock();
            }

        }

        /// <summary>
        ///     Gets whether the file system has the specified <paramref name="filter" /> in use.
        /// </summary>
        /// <param name="filter">The filter to check.</param>
        /// <returns>True, if the provided filter instance is in use; False, otherwise.</returns>
        public bool HasFilter(IFilter<IFileSystemElement> filter) {
            this.filterLock.EnterReadLock();

            try {
                return this.registeredFilters.Contains(filter);
            } finally {
                this.filterLock.ExitReadLock();
            }

        }

        /// <summary>
        /// Determines if there is a root directory available for the file system.
        /// </summary>
        public virtual bool IsInitilized
        {
        	// True only while the root directory exists on disk; it is checked anew on each read.
        	get { return this.GetRootDirectoryInfo().Exists; }
        }

        /// <summary>
        ///     Removes the file system and all associated elements from disk.
        /// </summary>
        /// <remarks>
        ///     This method is A LOT faster than using IFile.Remove and IDirectory.Remove,
        ///     since it only has to remove the configured local root directory instead of all virtual elements.
        /// </remarks>
        public virtual void Remove() {
            DirectoryInfo root = this.GetRootDirectoryInfo();

            if (!root.Exists) {
                throw new InvalidOperationException(string.Format(Messages.FileSystemCanNotBeRemovedBecauseItIsNotInitialized, this.Path));
            }

            // Read-only flags are cleared first because a recursive delete fails on read-only
            // files.
            foreach (FileInfo file in root.GetFiles("*", SearchOption.AllDirectories)) {
                if ((file.Attributes & FileAttributes.ReadOnly) != 0) {
                    file.Attributes = FileAttributes.Normal;
                }
            }

            root.Delete(true);
        }

        #endregion

        #region Protected Methods
        /// <summary>
        ///     Creates a new root directory, if none was found.
        /// </summary>
        public virtual void Initialize()
        {
            DirectoryInfo root = this.GetRootDirectoryInfo();

            // Initialize fails on an existing root rather than reusing it, so it must run exactly
            // once per root.
            if (root.Exists) {
                throw new InvalidOperationException(string.Format(Messages.LocalRootDirectoryExists, this.Path));
            }

            root.Create();
        }

        /// <summary>
        /// Gets the <see cref="System.IO.DirectoryInfo"/> for the file system.
        /// </summary>
        /// <returns>the <see cref="DirectoryInfo"/> instance of the file sytem.</returns>
        protected DirectoryInfo GetRootDirectoryInfo() {
			return new DirectoryInfo(this._path);
		}

        /// <summary>
        ///     Ensures that the file system structure was found on disk. <see cref="FileSystemBase.Initialize" />.
        /// </summary>
        protected void EnsureIsInitialized() {
            DirectoryInfo root = this.GetRootDirectoryInfo();

            if (!root.Exists) {
                throw new DirectoryNotFoundException(
                    string.Format(Messages.LocalRootDirectoryNotFoundExceptionMessage, this._path));
            }
        }
        #endregion

        #region DisposableBase
        /// <summary>
        /// Template method method to dispose the service.
        /// </summary>
        /// <param name="disposing">True if called from <see cref="M:Dispose"/>; false if the method was called by the finalizer.</param>
        protected override void Dispose(bool disposing) {
            if (disposing) {
                this.filterLock.Dispose();
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Creates a filter from all registered filters by using an <see cref="AndFilter{T}"/>
        /// to combine the filters.
        /// </summary>
        /// <typeparam name="T">The filter type</typeparam>
        /// <param name="filters">The filters to use.</param>
        /// <returns>The created filter or a <see cref="NullFilter{T}"/> if no filters were specified.</returns>
        private static IFilter<T> CreateFilterFrom<T>(IEnumerable<IFilter<T>> filters) where T : IFileSystemElement {
            // Filters are chained left-to-right: with A, B, C the result is And(And(A, B), C).
            IFilter<T> filter = null;

            foreach (IFilter<T> instance in filters) {
                if (filter == null) {
                    filter = instance;
                } else {
                    filter = new AndFilter<T>(filter, instance);
                }
            }

            // With no filters, a null filter is returned so callers never see null.
            return filter ?? new NullFilter<T>();
        }

        /// <summary>
        /// Normalizes a path to be usable with the .NET API.
        /// </summary>
        /// <param name="path">The path to normalize.</param>
        /// <returns>A normalized version of <paramref name="path"/>.</returns>
        protected string GetNormalizedPath(string path) {
            // Example: "C:\data\" becomes "C:\data"; a drive root "C:\" keeps its separator, since
            // .NET reads "C:" as the current directory on that drive.
            string fullPath = System.IO.Path.GetFullPath(path);
            string rootPath = System.IO.Path.GetPathRoot(fullPath);
            return fullPath.Length > rootPath.Length ? fullPath.TrimEnd('\\') : fullPath;
        }
        #endregion

        #region Private Fields
        private readonly string _path;
        private readonly List<IFilter<IFileSystemElement>> registeredFilters = new List<IFilter<IFileSystemElement>>();
        /// <summary>
        /// Recursion is allowed so a filter may query this file system while FilterEach holds the
        /// read lock.
        /// </summary>
        private readonly ReaderWriterLockSlim filterLock = new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion);
        private IFilter<IFileSystemElement> _filter = new NullFilter<IFileSystemElement>();

        #endregion

        /// <summary>
        /// Enumerates all elements, which pass the filter.
        /// </summary>
        /// <typeparam name="T">The element type.</typeparam>
        /// <param name="elements">The elements to pass.</param>
        /// <returns>The filtered elements.</returns>
        public IEnumerable<T> FilterEach<T>(IEnumerable<T> elements)
            where T : class, IFileSystemElement {
            // Because this is an iterator, the read lock is taken only when enumeration starts and
            // is held until it ends or the enumerator is disposed.
            this.filterLock.EnterReadLock();

            try {
                foreach (T element in elements) {
                    // Filters registered during enumeration cannot apply, since registration waits
                    // for the read lock to be released.
                    if (this.Filter.Matches(element)) {
                        yield return element;
                    }
                }
            } finally {
                this.filterLock.ExitReadLock();
            }
        }
    }
}
