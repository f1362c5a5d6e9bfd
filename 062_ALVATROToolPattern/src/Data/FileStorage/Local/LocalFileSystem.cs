/*
 * Exposes a folder on the local disk as a file system, turning backslash-rooted relative paths
 * into LocalDirectory and LocalFile objects. Lookups return null both for missing paths and for
 * elements the filter rejects.
 */
using ALVATRO.ToolPattern.Data.FileStorage;
using ALVATRO.ToolPattern;

using System.IO;

namespace ALVATRO.ToolPattern.Data.FileStorage.Local {
	public class LocalFileSystem : FileSystemBase {
		public override IDirectory Root {
			get {
				EnsureIsInitialized();
				// A new root wrapper is created on every read, so callers compare roots by path
				// equality.
				return new LocalDirectory(GetRootDirectoryInfo(), this);
			}
		}

		public LocalFileSystem(string path, IOperationsProvider operationsProvider)
			: base(path, operationsProvider) { }

		public override void Persist() { }

		public override IDirectory ResolveDirectoryByPath(string path) {
			Requires.NotNullOrEmpty(path, "path");
			var absolutePath = GetAbsolutePath(path);

			if (Directory.Exists(absolutePath)) {
				var directory = new LocalDirectory(new DirectoryInfo(absolutePath), this);
				return Filter.Matches(directory) ? directory : null;
			}

			return null;
		}

		public override IFile ResolveFileByPath(string path) {
			Requires.NotNullOrEmpty(path, "path");
			var absolutePath = GetAbsolutePath(path);

			if (File.Exists(absolutePath)) {
				var file = new LocalFile(new FileInfo(absolutePath), this);
				return Filter.Matches(file) ? file : null;
			}

			return null;
		}

		string GetAbsolutePath(string relativePath) {
			relativePath = relativePath.Trim();
			// Paths must start with a backslash; they are then appended to Path by plain
			// concatenation.
			if (!relativePath.StartsWith("\\")) {
				throw new System.ArgumentException(Messages.RootedPathRequired);
			}
			var absolutePath = Path + relativePath;
			if (!IsWithinRoot(absolutePath)) {
				throw new System.ArgumentException(Messages.RootedPathRequired);
			}
			return absolutePath;
		}

		bool IsWithinRoot(string absolutePath) {
			var separators = new[] { System.IO.Path.DirectorySeparatorChar, System.IO.Path.AltDirectorySeparatorChar };
			// GetFullPath resolves . and .. segments, so root C:\data with \..\x gives C:\x and is
			// rejected. Requiring a separator after the root also rejects C:\database.
			var rootPath = System.IO.Path.GetFullPath(Path).TrimEnd(separators);
			var fullPath = System.IO.Path.GetFullPath(absolutePath).TrimEnd(separators);
			return string.Equals(fullPath, rootPath, System.StringComparison.OrdinalIgnoreCase)
				|| fullPath.StartsWith(rootPath + System.IO.Path.DirectorySeparatorChar, System.StringComparison.OrdinalIgnoreCase);
		}
	}
}
