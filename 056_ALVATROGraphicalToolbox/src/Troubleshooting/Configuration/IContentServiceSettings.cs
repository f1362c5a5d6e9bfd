namespace ALVATRO.GraphicalToolbox.Troubleshooting.Configuration
{
    using System.Collections.Generic;

    /// <summary>
    /// Represents content service settings.
    /// </summary>
    public interface IContentServiceSettings
    {
        /// <summary>
        /// Gets providers.
        /// </summary>
        List<ContentProviderConfiguration> Providers { get; }
    }
}
