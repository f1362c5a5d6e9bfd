/*
 * Works out one version status for a virtual element from the Svn status entries of its mapping
 * file and, for files, its content file. ExtractStatuses reduces these entries to a single
 * StatusResult added to Statuses. With no entries the result is NonVersioned if the element exists
 * and Deleted if it does not. A single distinct status is mapped directly, and a lone non-normal
 * entry wins over normal ones; any other mix is logged and reported as NonVersioned.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SharpSvn;
using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.Collections;
using ALVATRO.ToolPattern.Data.FileStorage;
using ALVATRO.ToolPattern.Data.FileStorage.Vcs;
using ALVATRO.ToolPattern.Data.FileStorage.Virtual;
using ALVATRO.ToolPattern.Logging;

namespace ALVATRO.Framework.Data.FileStorage.Virtual
{
	/// <summary>
	///     Svn implementation of the <see cref="StatusOperation" />
	/// </summary>
	public class SvnStatusOperation : SvnStatusOperationBase<VirtualFileSystemElementBase>
	{
		public SvnStatusOperation(VirtualFileSystemElementBase element)
			: base(element)
		{
		}

		protected override ICollection<string> GetPaths()
		{
			var paths = new List<string> { element.GetMappingPhysicalFullPath() };
			var file = element as VirtualFile;

			if (file != null)
			{
				paths.Add(file.GetPhysicalFullPath());
			}

			return paths;
		}

		protected override void ExtractStatuses(ICollection<SvnStatusEventArgs> statusEventArgses,
		                                        ICollection<StatusResult> statuses)
		{
			// The grouping is deferred LINQ, so it is only evaluated after the empty case below
			// has returned.
			var statusGroup = statusEventArgses.GroupBy(x => x.LocalContentStatus);

			if (statusEventArgses.Count == 0)
			{
				Logger.Information(LogConstants.LogSource, 3u,
				                   string.Format(
				                   	"Could not retrieve a svn status for a file system element with mapping'{0}'",
				                   	element.GetMappingPhysicalFullPath()));

				if (element.Exists)
				{
					Statuses.Add(new StatusResult(element, VersionStatus.NonVersioned));
				}
				else
				{
					Statuses.Add(new StatusResult(element, VersionStatus.Deleted));
				}
				return;
			}

			// For example, if the mapping file and the content file are both Modified, they form
			// one group and Modified is mapped.
			if (statusGroup.Count() == 1)
			{
				Statuses.Add(new StatusResult(element, Map(statusGroup.First().Key)));
				return;
			}

			var nonNormalStatuses = (from x in statusEventArgses
			                     where x.LocalContentStatus != SvnStatus.Normal
			                     select x);

			// For example, mapping Normal and content Modified leave one non-normal entry, so
			// Modified is mapped. Modified plus Added leaves two, which falls through to the
			// fallback below.
			if (nonNormalStatuses.Count() == 1)
			{
				Statuses.Add(new StatusResult(element, Map(nonNormalStatuses.First().LocalContentStatus)));
				return;
			}

			var formatter = new StringBuilder();
			// Each status name is followed by a space for the log message, for example "Modified
			// Added ".
			statusEventArgses.ForEach(x => formatter.AppendFormat("{0} ", x.LocalContentStatus));

			Logger.Information(LogConstants.LogSource, 3u,
			                   string.Format("Could not find a mapping for statuses '{0}'", formatter));
			Statuses.Add(new StatusResult(element, VersionStatus.NonVersioned));
		}
	}
}
