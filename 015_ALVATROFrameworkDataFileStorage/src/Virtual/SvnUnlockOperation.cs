/*
 * Unlocks a virtual file through Svn on two paths: its physical content file first, then its
 * mapping file, the reverse of the lock operation's order.
 */
using System.Collections.Generic;
using ALVATRO.ToolPattern.Data.FileStorage.Virtual;

namespace ALVATRO.Framework.Data.FileStorage.Virtual
{
	/// <summary>
	/// 	Svn unlock custom operation.
	/// </summary>
	public class SvnUnlockOperation : SvnUnlockOperatioinBase<VirtualFile>
	{
		public SvnUnlockOperation(VirtualFile file)
			: base(file)
		{
		}

		protected override ICollection<string> GetPathsForUnlock()
		{
			return new List<string> { file.GetPhysicalFullPath(), file.GetMappingPhysicalFullPath() };
		}
	}
}
