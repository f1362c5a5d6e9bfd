#region Using Directives

using ALVATRO.ToolPattern.Help.Configuration;

#endregion

namespace ALVATRO.ToolPattern.Help
{
    /// <summary>
    /// Interface providing configuration information used by
    /// help manager's configurator.
    /// </summary>
    public interface IHelpProviderConfiguration
    {
        /// <summary>
        /// Gets the configuration section.
        /// </summary>
        HelpProviderConfigurationSection ProviderConfiguration { get; }
    }
}
