namespace ALVATRO.Modules.About
{
    using System.Collections.Generic;
    using ALVATRO.ToolPattern.Resources;

    /// <summary>
    /// Maps the About toolbar localization key to the module's toolbar texts.
    /// </summary>
    internal class AboutResourceConfiguration : IResourceConfiguration
    {
        public IEnumerable<ResourceMapping> CreateResourceMappings()
        {
            yield return new ResourceMapping(ProviderHelper.ResourceKey, new ResourceManagerAdapter(typeof(Resources.Toolbars)));
        }
    }
}
