using System.Collections.Generic;
using ALVATRO.ToolPattern.Configuration;

namespace ALVATRO.ToolPattern.Resources.Configuration
{
    /// <summary>
    /// Reads the optional "resources" section: each entry maps a resource key to a resource class
    /// (a *.Designer.cs class, by assembly-qualified name). A missing section maps nothing.
    /// </summary>
    public class ResourceConfiguration : ConfigurationBase<ResourceConfigurationSection>, IResourceConfiguration
    {
        public ResourceConfiguration(IConfigurationAccessor configurationAccessor)
            : base(configurationAccessor, "resources", false)
        {
        }

        public IEnumerable<ResourceMapping> CreateResourceMappings()
        {
            if (IsSectionDefined)
            {
                foreach (ResourceMappingSettings settings in Section.Mappings)
                {
                    yield return new ResourceMapping(settings.Key, new ResourceManagerAdapter(settings.Type));
                }
            }
        }
    }
}
