/*
 * Shared base for local files and directories, wrapping one FileSystemInfo and the IFileSystem it
 * belongs to. Name, timestamps and the hidden flag are read straight from the wrapped info, while
 * Path is rebuilt relative to the owning file system's root. Moving through an IDirectory first
 * checks that both sides share the same file system and that the target is a LocalDirectory, then
 * hands the combined OS path to the subclass's string-based MoveTo. Operation lookups go to the
 * file system's OperationsProvider with this element as the subject.
 */
using System;
using System.IO;
using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.Data.FileStorage;

namespace ALVATRO.ToolPattern.Data.FileStorage.Local
{
    public abstract class LocalFileSystemElementBase : IFileSystemElement
    {
        private readonly FileSystemInfo fileSystemInfo;

        public virtual string Name
        {
            get
            {
                return fileSystemInfo.Name;
            }
        }

        public virtual DateTime CreationTime
        {
            get { return fileSystemInfo.CreationTime; }
        }

        public virtual DateTime LastWriteTime
        {
            get { return fileSystemInfo.LastWriteTime; }
        }

        public virtual DateTime LastAccessTime
        {
            get { return fileSystemInfo.LastAccessTime; }
        }

        public virtual bool IsHidden
        {
            get
            {
                // A missing element reports not hidden instead of reading the attributes of a path
                // that isn't on disk.
                if (!Exists)
                {
                    return false;
                }

                return (fileSystemInfo.Attributes & FileAttributes.Hidden) == FileAttributes.Hidden;
            }
        }

        public abstract bool Exists { get; }

        public virtual IFileSystem FileSystem { get; private set; }

        public virtual string Path
        {
            get
            {
                // FileSystem.Path may be relative, so it is resolved to the same absolute form
                // that FullName uses before being stripped.
                var fileSystemFullPath = System.IO.Path.GetFullPath(FileSystem.Path);
                // Example: file system path C:\data and element C:\data\docs\a.txt give
                // \docs\a.txt after removal and trimming; the root directory itself yields a lone
                // backslash.
                var pathWithoutFileSystemName = fileSystemInfo.FullName.Replace(fileSystemFullPath, String.Empty);
                var normalizedAbsolutePath = pathWithoutFileSystemName.TrimStart('\\');
                return "\\" + normalizedAbsolutePath;
            }
        }

        public abstract IDirectory Parent { get; }

        protected LocalFileSystemElementBase(FileSystemInfo fileSystemInfo, IFileSystem fileSystem)
        {
            Requires.NotNull(fileSystemInfo, "fileSystemInfo");
            Requires.NotNull(fileSystem, "fileSystem");

            this.fileSystemInfo = fileSystemInfo;
            this.FileSystem = fileSystem;
        }

        public virtual void Delete()
        {
            fileSystemInfo.Delete();
        }

        public abstract void Rename(string newName);

        public virtual void MoveTo(IDirectory destinationDirectory)
        {
            Requires.NotNull(destinationDirectory, "destinationDirectory");

            // The file system check runs before the type cast, so a directory from another file
            // system fails with the cross-file-system message even if it is local.
            Validate(destinationDirectory);

            var localDestDir = GetLocalDirectory(destinationDirectory);
            // The element keeps its current name inside the destination directory.
            var destFullPath = System.IO.Path.Combine(localDestDir.DirectoryInfo.FullName, this.Name);

            MoveTo(destFullPath);
        }

        protected abstract void MoveTo(string path);

        public virtual bool IsSupporting<T>() where T : class, IFileSystemOperation
        {
            return FileSystem.OperationsProvider.HasOperation<T>(this);
        }

        public virtual T GetOperation<T>() where T : class, IFileSystemOperation
        {
            return FileSystem.OperationsProvider.GetOperation<T>(this);
        }

        protected virtual LocalDirectory GetLocalDirectory(IDirectory destinationDirectory)
        {
            Requires.NotNull(destinationDirectory, "destinationDirectory");

            var localDestDir = destinationDirectory as LocalDirectory;
            if (localDestDir == null)
            {
                throw new NotSupportedException(String.Format(Messages.MoveOnlySupportedUsingLocalDirectory, fileSystemInfo.FullName, destinationDirectory.GetType().Name));
            }

            return localDestDir;
        }

        protected virtual void Validate(IFileSystemElement fileSystemElement)
        {
            Requires.NotNull(fileSystemElement, "fileSystemElement");

            // This is a reference comparison, so elements from two separate IFileSystem instances
            // are rejected even if both point at the same folder.
            if (this.FileSystem != fileSystemElement.FileSystem)
            {
                throw new NotSupportedException(Messages.MoveBetweenFileSysNotSuported);
            }
        }

        /// <summary>
        /// Unlike Path, this returns the absolute OS path.
        /// </summary>
        public string GetPhysicalFullPath()
        {
            return fileSystemInfo.FullName;
        }

        public abstract void Accept(IFileSystemVisitor visitor);
    }
}
