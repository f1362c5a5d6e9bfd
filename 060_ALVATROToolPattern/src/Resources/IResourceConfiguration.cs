using System.Collections.Generic;

namespace ALVATRO.ToolPattern.Resources
{
	/// <summary>
	/// Builds resource mappings; a key appearing twice combines its resource managers rather than
	/// replacing the first.
	/// </summary>
	public interface IResourceConfiguration
	{
		/// <remarks>
		/// Resource-Key ==> {Assembly-Name, [Optional:Invariant-Culture]}, if there is no invariant culture or it is empty, use Lookup.Default, if the key appears twice, resource managers will be combined for that key (useful when you have resources for the same culture in some other object)
		/// </remarks>
		IEnumerable<ResourceMapping> CreateResourceMappings();
	}
}
