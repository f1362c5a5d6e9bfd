/*
 * Reverts a virtual file through Svn using only its physical content path; unlike lock, log and
 * update, it does not include the mapping file path.
 */
using System.Collections.Generic;
using ALVATRO.ToolPattern.Data.FileStorage.Virtual;

namespace ALVATRO.Framework.Data.FileStorage.Virtual
{
	/// <summary>
	///     Svn implementation of the <see cref="RevertOperation" />
	/// </summary>
	public class SvnRevertOperation : SvnRevertOperationBase<VirtualFile>
	{
		public SvnRevertOperation(VirtualFile element)
			: base(element)
		{
		}

		protected override ICollection<string> GetPaths()
		{
			return new[] { Element.GetPhysicalFullPath() };
		}
	}
}
