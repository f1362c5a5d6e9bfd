#region Using Directives


#endregion

namespace ALVATRO.ToolPattern.Help
{
    /// <summary>
    /// Defines members required to allow instantiation of the help providers
    /// based on configuration section properties.
    /// </summary>
    public interface IHelpProviderConfigurator
    {
        /// <summary>
        /// Gets the provider configuration.
        /// </summary>
        /// <value>The provider configuration.</value>
        IHelpProviderConfiguration ProviderConfiguration { get; }

        /// <summary>
        /// Gets the absolute base path.
        /// </summary>
        string AbsoluteBasePath { get; }
    }
}
