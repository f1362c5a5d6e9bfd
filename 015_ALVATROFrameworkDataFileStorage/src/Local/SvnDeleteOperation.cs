/*
 * Supplies the SVN delete for one local file-system element, returning its physical full path as
 * the only path to delete.
 */
using System;
using System.Collections.Generic;
using ALVATRO.ToolPattern.Data.FileStorage.Local;

namespace ALVATRO.Framework.Data.FileStorage.Local
{
	public class SvnDeleteOperation : SvnDeleteOperationBase<LocalFileSystemElementBase>
	{
		public SvnDeleteOperation( LocalFileSystemElementBase element, Boolean autoCommit )
			: base( element )
		{
			AutoCommit = autoCommit;
		}

		/// <summary>
		/// Without a flag, AutoCommit defaults to true.
		/// </summary>
		public SvnDeleteOperation( LocalFileSystemElementBase element )
			: this( element, true )
		{
		}
		protected override ICollection<String> GetPathsToDelete()
		{
			return new List<String> { Element.GetPhysicalFullPath() };
		}
	}
}
