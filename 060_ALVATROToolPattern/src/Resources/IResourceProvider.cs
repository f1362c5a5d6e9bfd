/*
 * Maps string keys to resource managers and lists the available keys.
 */
using System;
using System.Collections.Generic;

namespace ALVATRO.ToolPattern.Resources
{
	public interface IResourceProvider : IDisposable
	{
		IEnumerable<string> Keys { get; }

		IResourceManager this[string key] { get; }
	}
}
