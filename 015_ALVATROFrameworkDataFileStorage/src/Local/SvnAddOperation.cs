/*
 * Supplies the SVN add for one local file-system element, giving its physical full path as the
 * only path and letting Recursive choose the depth.
 */
using SharpSvn;
using System;
using System.Collections.Generic;
using ALVATRO.ToolPattern.Data.FileStorage.Local;

namespace ALVATRO.Framework.Data.FileStorage.Local
{
	public class SvnAddOperation : SvnAddOperationBase<LocalFileSystemElementBase>
	{
		public Boolean Recursive { get; set; }

		protected override SvnDepth OperationDepth
		{
			// False yields SvnDepth.Empty, so the element's contents are not added.
			get { return Recursive ? SvnDepth.Infinity : SvnDepth.Empty; }
		}

		public SvnAddOperation( LocalFileSystemElementBase element, Boolean autoCommit )
			: base( element )
		{
			AutoCommit = autoCommit;
		}

		public SvnAddOperation( LocalFileSystemElementBase element )
			: this( element, true )
		{
		}

		protected override ICollection<String> GetPathsToAdd()
		{
			return new List<String> { Element.GetPhysicalFullPath() };
		}
	}
}
