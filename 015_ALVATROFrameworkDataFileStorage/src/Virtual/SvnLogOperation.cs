/*
 * Gives the Svn log operation two paths for a virtual file: its mapping file first, then its
 * physical content file, so the log is requested for both.
 */
using System.Collections.Generic;
using ALVATRO.ToolPattern.Data.FileStorage.Virtual;

namespace ALVATRO.Framework.Data.FileStorage.Virtual
{
	/// <summary>
	///     Svn implementation for the <see cref="LogOperation" />
	/// </summary>
	public class SvnLogOperation : SvnLogOperationBase<VirtualFile>
	{
		public SvnLogOperation(VirtualFile file)
			: base(file)
		{
		}

		protected override ICollection<string> GetPaths()
		{
			return new List<string> { Element.GetMappingPhysicalFullPath(), Element.GetPhysicalFullPath() };
		}
	}
}
