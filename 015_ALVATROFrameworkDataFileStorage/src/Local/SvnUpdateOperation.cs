/*
 * Turns the absolute paths reported by an Svn update into elements of the local file system and
 * tells every registered update listener about each one. Each path is made relative by cutting off
 * the file system's root path, then resolved first as a file and then as a directory. Paths that
 * resolve to neither are logged as warnings and no listener hears about them. The update itself
 * covers only the element's own physical full path.
 */
using System.Collections.Generic;
using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.Data.FileStorage;
using ALVATRO.ToolPattern.Data.FileStorage.Local;
using ALVATRO.ToolPattern.Data.FileStorage.Vcs;
using ALVATRO.ToolPattern.Logging;
using File = System.IO.File;

namespace ALVATRO.Framework.Data.FileStorage.Local
{
	/// <summary>
	/// 	Update operation for Svn
	/// </summary>
	public class SvnUpdateOperation : SvnUpdateOperationBase<LocalFileSystemElementBase>
	{
		public SvnUpdateOperation(LocalFileSystemElementBase element)
			: base(element)
		{
		}

		protected override void NotifyListeners(Dictionary<string, char> updatedPaths)
		{
			IFileSystem fileSystem = Element.FileSystem;

			foreach (var updatedPath in updatedPaths)
			{
				// The root path is cut off by length alone, so every key is expected to start with
				// it. For example, root "C:\repo" and key "C:\repo\a.txt" give "\a.txt".
				string
					relativePath =
						updatedPath.Key.Remove(0,
						                       fileSystem.Path.Length);

				IFileSystemElement fileSystemElement = fileSystem.ResolveFileByPath(relativePath);

				if (fileSystemElement == null)
				{
					fileSystemElement = fileSystem.ResolveDirectoryByPath(relativePath);
				}

				if (fileSystemElement != null)
				{
					foreach (UpdateOperationListener updateListener in updateListeners)
					{
						// The entry's char is the Svn update action, and it passes through the
						// base class's Map before listeners receive it.
						updateListener.NotifyUpdated(fileSystemElement, Map(updatedPath.Value));
					}
				}
				else
				{
					Logger.Warning(LogConstants.LogSource, 3u,
					               string.Format("Could not find an updated file system element '{0}'", updatedPath));
				}
			}
		}

		protected override ICollection<string> GetPathsToUpdate()
		{
			return new List<string> { Element.GetPhysicalFullPath() };
		}
	}
}
