namespace ALVATRO.GraphicalToolbox.Troubleshooting.Configuration
{
    /// <summary>
    /// Represent interface for content provider configuration.
    /// </summary>
    public interface IContentProviderConfiguration
    {
         /// <summary>
        /// Gets provider name.
        /// </summary>
        string Name { get; }
    }
}
