/*
 * Returns the resource manager for a given resource key, and is disposable.
 */
using System;

namespace ALVATRO.ToolPattern.Resources
{
	public interface IResourceService : IDisposable
	{
		IResourceManager GetResourceManager(string resourceKey);
	}
}
