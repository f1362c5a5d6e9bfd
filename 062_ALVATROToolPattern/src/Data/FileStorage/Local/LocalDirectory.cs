/*
 * Represents a directory on the local disk as an IDirectory, backed by a DirectoryInfo and tied to
 * its owning file system. Listings of files and subdirectories pass through the file system's
 * FilterEach, so traversal, copying and visiting only see elements the filter admits. Identity is
 * the full path: equality, hashing and the root check all compare DirectoryInfo.FullName. New
 * wrapper objects are therefore created freely for parents, children and the root.
 */
using ALVATRO.ToolPattern.Data.FileStorage;
using ALVATRO.ToolPattern;

using System.IO;
using System;
using System.Collections.Generic;
using System.Linq;
using Enumerable = System.Linq.Enumerable;

namespace ALVATRO.ToolPattern.Data.FileStorage.Local {
	public class LocalDirectory : LocalFileSystemElementBase, IDirectory {
		public override string Name {
			get {
				// The root of the file system reports a backslash as its name instead of its
				// folder name.
				return IsRoot
					? "\\"
					: base.Name;
			}
		}

		readonly DirectoryInfo directoryInfo;
		internal DirectoryInfo DirectoryInfo { get { return directoryInfo; } }

		public override bool Exists {
			get {
				return Directory.Exists(directoryInfo.FullName);
			}
		}

		public override IDirectory Parent {
			get {
				if (IsRoot) {
					return null;
				}

				// DirectoryInfo.Parent is null at a physical drive root, which is reported as
				// having no parent.
				if (directoryInfo.Parent != null) {
					if (!directoryInfo.Parent.Exists) {
						throw new DirectoryNotFoundException(Messages.ParentNotAvailable);
					}
	
					return new LocalDirectory(directoryInfo.Parent, FileSystem);
				}

				return null;
			}
		}

		public bool IsRoot {
			// Root builds a new LocalDirectory on each access, so this relies on the path-based
			// Equals rather than reference identity.
			get { return Equals(FileSystem.Root); }
		}

		public IEnumerable<IDirectory> SubDirectories {
			get {
				if(!Exists) {
					yield break;
				}

				// This is an iterator body, so the existence check and the disk listing run when
				// enumeration starts, not when the property is read.
				var subDirs = directoryInfo.GetDirectories()
					.Select(ToLocalDirectory).ToList();
				foreach (var localDirectory in FileSystem.FilterEach(subDirs))
					yield return localDirectory;
			}
		}

		public IEnumerable<IFile> Files {
			get {
				if (!Exists) {
					yield break;
				}

				var files = directoryInfo.GetFiles().Select(ToLocalFile);
				foreach (var localFile in FileSystem.FilterEach(files))
					yield return localFile;
			}
		}

		public LocalDirectory(DirectoryInfo directoryInfo, IFileSystem fileSystem)
			: base(directoryInfo, fileSystem) {
			Requires.NotNull(directoryInfo, "directoryInfo");

			this.directoryInfo = directoryInfo;
		}

		public IDirectory CreateSubDirectory(string directoryName) {
			Requires.NotNullOrEmpty(directoryName, "directoryName");

			if (!directoryInfo.Exists) {
				throw new DirectoryNotFoundException(string.Format(Messages.LocalDirectoryDoesNotExists, directoryInfo.FullName));
			}

			DirectoryInfo createdDirInfo;
			try {
				createdDirInfo = directoryInfo.CreateSubdirectory(directoryName);
			} catch (NotSupportedException exc) {
				throw new ArgumentException(Messages.PathContainsInvalidCharacters, exc);
			}

			return new LocalDirectory(createdDirInfo, FileSystem);
		}

		public override void Delete() {
			// Defaults to non-recursive, which fails on a directory that still has contents.
			Delete(false);
		}

		public void Delete(bool recursive) {
			if (IsRoot) {
				throw new NotSupportedException(Messages.RootCanNotBeRemoved);
			}

			directoryInfo.Delete(recursive);
		}

		public bool Equals(LocalDirectory other) {
			if (ReferenceEquals(null, other)) return false;
			if (ReferenceEquals(this, other)) return true;

			return Equals(other.directoryInfo.FullName, directoryInfo.FullName);
		}

		public override bool Equals(object obj) {
			if (ReferenceEquals(null, obj)) return false;
			if (ReferenceEquals(this, obj)) return true;
			if (obj.GetType() != typeof (LocalDirectory)) return false;
			return Equals((LocalDirectory) obj);
		}

		public override int GetHashCode() {
			return directoryInfo == null
				? 0
				: directoryInfo.FullName.GetHashCode();
		}

		/// <summary>
		/// Creates, Physically if not exists, new file in current directory
		/// </summary>
		/// <param name="fileName">File name of file</param>
		/// <returns>LocalFile based on <see cref="IFile"/></returns>
		public IFile CreateFile(string fileName) {
            // not exists real file, create new one
			var fullpath = System.IO.Path.Combine(DirectoryInfo.FullName, fileName);
			// Creating and disposing at once releases the handle; an existing file is left with
			// its content.
			if (!File.Exists(fullpath))
				File.Create(fullpath).Dispose();

			var fileInfo = new FileInfo(fullpath);
			return new LocalFile(fileInfo, FileSystem);
		}

		public override void Rename(string newName) {
			if (directoryInfo.Parent == null) {
				throw new NotSupportedException(string.Format(Messages.PhysicalRootRenameNotSupported, directoryInfo.FullName));
			}

			var parentPath = directoryInfo.Parent.FullName;
			var newPath = System.IO.Path.Combine(parentPath, newName);
			
			MoveTo(newPath);
		}

		public override void Accept(IFileSystemVisitor visitor) {
			Requires.NotNull(visitor, "visitor");

			visitor.Visit(this);
			// Pre-order traversal: the directory itself, then its filtered files, then each
			// filtered subdirectory recursively.
			foreach (var file in Files) {
				file.Accept(visitor);
			}

			foreach (var dir in SubDirectories) {
				dir.Accept(visitor);
			}
		}

		protected override void MoveTo(string path) {
			directoryInfo.MoveTo(path);
		}

		public virtual IDirectory CopyTo(IDirectory destinationDirectory) {
			Requires.NotNull(destinationDirectory, "destinationDirectory");
			Validate(destinationDirectory);

			var destDir = GetLocalDirectory(destinationDirectory);

			// Blocks copying into itself or a descendant, which would make the recursive copy
			// include its own output.
			if (IsParentOf(destDir)) {
				var message = string.Format(Messages.DestinationDirIsSubDir, destDir.DirectoryInfo.FullName, DirectoryInfo.FullName);
				throw new InvalidOperationException(message);
			}

			// A subdirectory with the same name already in the destination aborts the copy before
			// anything is created.
			var sameNameDir = Enumerable.SingleOrDefault(Enumerable.Where(destDir.SubDirectories, x => x.Name == Name));
			if (sameNameDir != null) {
				var message = string.Format(Messages.DestinationDirExists, Name);
				throw new IOException(message);
			}

			var createdDir = destDir.CreateSubDirectory(Name);

			// Only filtered files and subdirectories are copied, and each nested directory repeats
			// these checks against the new copy.
			foreach (var file in Files)
				file.CopyTo(createdDir);
			foreach (var directory in SubDirectories) 
				directory.CopyTo(createdDir);

			return createdDir;
		}

		bool IsParentOf(LocalDirectory directory) {
			// Trailing separators are normalised so prefix matching respects path boundaries. For
			// example, own C:\a becomes C:\a\, so C:\a\b matches but C:\ab does not; the same path
			// also counts as a match.
			var dirPath = directory.DirectoryInfo.FullName.TrimEnd(System.IO.Path.DirectorySeparatorChar) + System.IO.Path.DirectorySeparatorChar;
			var ownPath = DirectoryInfo.FullName.TrimEnd(System.IO.Path.DirectorySeparatorChar) + System.IO.Path.DirectorySeparatorChar;
			return dirPath.StartsWith(ownPath);
		}

		public static bool operator ==(LocalDirectory left, LocalDirectory right) {
			return Equals(left, right);
		}

		public static bool operator !=(LocalDirectory left, LocalDirectory right) {
			return !Equals(left, right);
		}

		LocalDirectory ToLocalDirectory(DirectoryInfo info) {
			return new LocalDirectory(info, FileSystem);
		}

		LocalFile ToLocalFile(FileInfo info) {
			return new LocalFile(info, FileSystem);
		}
	}
}
