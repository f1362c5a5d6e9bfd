/*
 * Supplies the virtual-file-system parts of an Svn check-in: the status query, the change list and
 * the paths to commit. The change list holds only the operation's own element. Each element adds
 * its mapping file path, and a file also adds its physical content path, so a file's mapping and
 * its content are committed together.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using SharpSvn;
using ALVATRO.ToolPattern.Collections;
using ALVATRO.ToolPattern.Data.FileStorage.Vcs;
using ALVATRO.ToolPattern.Data.FileStorage.Virtual;
using ALVATRO.ToolPattern.Logging;

namespace ALVATRO.Framework.Data.FileStorage.Virtual
{
	/// <summary>
	///    Svn implementation of the <see cref="CheckinOperation" />
	/// </summary>
	public class SvnCheckinOperation : SvnCheckinOperationBase<VirtualFileSystemElementBase>
	{
		public SvnCheckinOperation(VirtualFileSystemElementBase element)
			: base(element)
		{
		}

		protected override Collection<SvnStatusEventArgs> GetStatusFor(SvnClient svnClient,
		                                                               VirtualFileSystemElementBase checkedElement)
		{
			Collection<SvnStatusEventArgs> statusEventArgses;

			// Status is queried on the mapping file only, not the content file, and the collection
			// filled by the out parameter is returned unchanged.
			svnClient.GetStatus(checkedElement.GetMappingPhysicalFullPath(), out statusEventArgses);

			return statusEventArgses;
		}

		protected override ICollection<VirtualFileSystemElementBase> CreateChangeList()
		{
			return new List<VirtualFileSystemElementBase> { Element };
		}

		protected override IList<string> GetPathsForChangeList(IEnumerable<VirtualFileSystemElementBase> elements)
		{
			var paths = new List<string>();

			// The mapping path always comes first. A folder adds one path and a file adds two, for
			// example the mapping path followed by the content path.
			elements.ForEach(x =>
			                 	{
			                 		paths.Add(x.GetMappingPhysicalFullPath());
			                 		var file = x as VirtualFile;
			                 		if (file != null)
			                 		{
			                 			paths.Add(file.GetPhysicalFullPath());
			                 		}
			                 	});

			return paths;
		}
	}
}
