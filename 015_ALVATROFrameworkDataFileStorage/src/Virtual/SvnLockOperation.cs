/*
 * Locks a virtual file through Svn on two paths: its mapping file first, then its physical content
 * file.
 */
using System.Collections.Generic;
using ALVATRO.ToolPattern.Data.FileStorage.Virtual;

namespace ALVATRO.Framework.Data.FileStorage.Virtual
{
	/// <summary>
	///     Lock operation for Svn
	/// </summary>
	public class SvnLockOperation : SvnLockOperationBase<VirtualFile>
	{
		public SvnLockOperation(VirtualFile file)
			: base(file)
		{
		}

		protected override ICollection<string> GetPathsForLock()
		{
			return new List<string> { File.GetMappingPhysicalFullPath(), File.GetPhysicalFullPath() };
		}
	}
}
