/*
 * Updates a virtual file's content and mapping file through Svn, then checks the result. After the
 * base execution, OnExecuted reads the updated mapping file. It deletes the element if that file
 * is gone or if its stored name or parent no longer matches the element's current mapping.
 * NotifyListeners then reports one update action for the element to each listener.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using ALVATRO.ToolPattern.Collections;
using ALVATRO.ToolPattern.Data.FileStorage;
using ALVATRO.ToolPattern.Data.FileStorage.Virtual;
using ALVATRO.ToolPattern.Data.FileStorage.Virtual.Mapping;
using ALVATRO.ToolPattern.Data.FileStorage.Vcs;
using ALVATRO.ToolPattern.Logging;
using File = System.IO.File;

namespace ALVATRO.Framework.Data.FileStorage.Virtual
{
	/// <summary>
	/// Svn file update operations
	/// </summary>
	public class SvnUpdateOperation : SvnUpdateOperationBase<VirtualFile>
	{
		public SvnUpdateOperation(VirtualFile fileSystemElement)
			: base(fileSystemElement)
		{
		}

		protected override void OnExecuted()
		{
			base.OnExecuted();
			string mappingFilePath = Element.GetMappingPhysicalFullPath();
			bool hasMappingChanges = CheckIfHasMappingChanges(mappingFilePath);
			if (hasMappingChanges)
			{
				// A missing or changed mapping means the element no longer matches what the
				// repository holds, so it is deleted locally.
				Element.Delete();
			}
		}

		private bool CheckIfHasMappingChanges(string mappingFilePath)
		{
			bool hasMappingChanges;
			if (File.Exists(mappingFilePath))
			{
				// The serializer reads the base contract type, and the result is cast to
				// FileMappingContract to reach Name and Parent.
				var serializer = new DataContractSerializer(typeof(MappingBaseContract));

				FileMappingContract info;
				using (FileStream fs = File.OpenRead(mappingFilePath))
				{
					info = (FileMappingContract)serializer.ReadObject(fs);
				}
				// The comparison ignores case, so a stored "Doc.txt" against a current "doc.txt"
				// counts as unchanged, while a different parent mapping path counts as a change.
				hasMappingChanges = (!string.Equals(info.Name, Element.Mapping.Name, StringComparison.OrdinalIgnoreCase) ||
				                     !string.Equals(info.Parent, Element.Mapping.Parent.MappingPhysicalPath,
				                                    StringComparison.OrdinalIgnoreCase));
			}
			else
				hasMappingChanges = true;
			return hasMappingChanges;
		}

		protected override void NotifyListeners(Dictionary<string, char> updatedPaths)
		{
			// An empty dictionary notifies no listener.
			if (updatedPaths.Count > 0)
			{
				foreach (UpdateOperationListener updateListener in updateListeners)
				{
					// These are the distinct action chars. If both paths carry the same one, for
					// example 'U' and 'U', that single action is reported.
					var flagsToNotify =
						updatedPaths.Values.GroupBy(x => x).Select(x => x.Key).ToList();

					if (flagsToNotify.Count == 1)
					{
						updateListener.NotifyUpdated(Element, Map(flagsToNotify.First()));
					}
					else
					{
						// With mixed actions the content file's entry decides: mapping 'U' and
						// content 'A' reports 'A'. If there is no content entry, an
						// InvalidOperationException is thrown.
						var pathsToReceive =
							updatedPaths.Where(x => x.Key.Equals(Element.GetPhysicalFullPath()));

						if (pathsToReceive.Count() != 0)
						{
							updateListener.NotifyUpdated(Element, Map(pathsToReceive.First().Value));
						}
						else
						{
							throw new InvalidOperationException(Messages.InvalidnumberOfPaths);
						}
					}
				}
			}
		}

		protected override ICollection<string> GetPathsToUpdate()
		{
			return new List<string> { Element.GetPhysicalFullPath(), Element.GetMappingPhysicalFullPath() };
		}
	}
}
