/*
 * Looks up named resource objects and strings for a given culture.
 */
using System;
using System.Globalization;

namespace ALVATRO.ToolPattern.Resources
{
	public interface IResourceManager : IDisposable
	{
		object GetObject(string name, CultureInfo culture);

		string GetString(string name, CultureInfo culture);
	}
}
