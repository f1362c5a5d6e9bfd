/*
 * Represents a single local file as an IFile backed by a FileInfo, with reading, writing, renaming
 * and copying delegated to that FileInfo. Equality and hashing use the full path, compared
 * case-sensitively.
 */
using ALVATRO.ToolPattern.Data.FileStorage;
using ALVATRO.ToolPattern;

using System.IO;
using Enumerable = System.Linq.Enumerable;

namespace ALVATRO.ToolPattern.Data.FileStorage.Local {
	public class LocalFile : LocalFileSystemElementBase, IFile {
		private FileInfo fileInfo;

		public string Extension {
			get { 
				// FileInfo.Extension includes the leading dot, for example ".txt", or is empty
				// when there is none.
				return fileInfo.Extension; 
			}
		}

		public override bool Exists {
			get {
				return File.Exists(fileInfo.FullName);
			}
		}

		public override IDirectory Parent {
			get { 
				// Unlike LocalDirectory.Parent, no existence check is made here.
				return new LocalDirectory(fileInfo.Directory, FileSystem);
			}
		}

		public LocalFile(FileInfo fileInfo, IFileSystem fileSystem) : base(fileInfo, fileSystem) { 
			Requires.NotNull(fileInfo, "fileInfo");

			this.fileInfo = fileInfo;
		}

		public Stream OpenRead() {
			return fileInfo.OpenRead();
		}

		public Stream OpenWrite() {
			// FileInfo.Create truncates an existing file, so writing replaces the whole content.
			return fileInfo.Create();
		}

		public override void Delete() {
			// A missing file is reported here before the shared delete in the base class runs.
			if (!Exists) {
				throw new FileNotFoundException(string.Format(Messages.LocalFileDoesNotExists, fileInfo.FullName));
			}

			base.Delete();
		}

		public override void Rename(string newName) {
			Requires.NotNullOrEmpty(newName, "newName");

			// The new name stays in the current folder; the move itself goes through MoveTo.
			var dir = fileInfo.Directory.FullName;
			var newPath = System.IO.Path.Combine(dir, newName);

			MoveTo(newPath);
		}

		public override void Accept(IFileSystemVisitor visitor) {
			Requires.NotNull(visitor, "visitor");
			visitor.Visit(this);
		}

		protected override void MoveTo(string path) {
			Requires.NotNullOrEmpty(path, "path");
			fileInfo.MoveTo(path);
		}

		public IFile CopyTo(IDirectory directory) {
			Requires.NotNull(directory, "directory");
			Validate(directory);

			var localDir = GetLocalDirectory(directory);
			var newPath = System.IO.Path.Combine(localDir.DirectoryInfo.FullName, Name);
			// The copy keeps the same name and uses the non-overwriting overload, so an existing
			// file at the target raises an IOException.
			var copiedFileInfo = fileInfo.CopyTo(newPath);

			return new LocalFile(copiedFileInfo, FileSystem);
		}

		public bool Equals(LocalFile other) {
			if (ReferenceEquals(null, other)) return false;
			if (ReferenceEquals(this, other)) return true;

			return string.Equals(fileInfo.FullName, other.fileInfo.FullName);
		}

		public override bool Equals(object obj) {
			if (ReferenceEquals(null, obj)) return false;
			if (ReferenceEquals(this, obj)) return true;
			if (obj.GetType() != typeof (LocalFile)) return false;
			return Equals((LocalFile) obj);
		}

		public override int GetHashCode() {
			return fileInfo == null
				? 0
				: fileInfo.FullName.GetHashCode();
		}

		public static bool operator ==(LocalFile left, LocalFile right) {
			return Equals(left, right);
		}

		public static bool operator !=(LocalFile left, LocalFile right) {
			return !Equals(left, right);
		}
	}
}
