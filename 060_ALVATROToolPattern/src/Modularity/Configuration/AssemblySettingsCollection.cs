namespace ALVATRO.ToolPattern.Modularity.Configuration
{
    using System.Configuration;

    /// <summary>
    /// Collection of module assembly elements, keyed by File, so each file is listed once per
    /// module. The order of the file is kept.
    /// </summary>
    [ConfigurationCollection(typeof(AssemblySettings))]
    public class AssemblySettingsCollection : ConfigurationElementCollection
    {
        protected override ConfigurationElement CreateNewElement()
        {
            return new AssemblySettings();
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            return ((AssemblySettings)element).File;
        }
    }
}
