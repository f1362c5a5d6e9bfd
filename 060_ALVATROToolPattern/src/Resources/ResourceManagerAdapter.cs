using System;
using System.Globalization;
using System.Reflection;
using System.Resources;

namespace ALVATRO.ToolPattern.Resources
{
    /// <summary>
    /// Serves the resources of a generated resource class (a *.Designer.cs class) through
    /// <see cref="IResourceManager"/>.
    /// </summary>
    public class ResourceManagerAdapter : IResourceManager
    {
        private readonly ResourceManager resourceManager;

        /// <summary>
        /// Uses the static ResourceManager property of <paramref name="resourceType"/>, public or
        /// not; a type without one is read as the resources named after its full name.
        /// </summary>
        public ResourceManagerAdapter(Type resourceType)
        {
            Requires.NotNull(resourceType, "resourceType");

            PropertyInfo property = resourceType.GetProperty("ResourceManager", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
            resourceManager = (property != null ? property.GetValue(null, null) as ResourceManager : null) ?? new ResourceManager(resourceType);
        }

        public object GetObject(string name, CultureInfo culture)
        {
            return resourceManager.GetObject(name, culture);
        }

        public string GetString(string name, CultureInfo culture)
        {
            return resourceManager.GetString(name, culture);
        }

        /// <summary>
        /// Does nothing: the resource manager belongs to the resource class and stays in use.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
