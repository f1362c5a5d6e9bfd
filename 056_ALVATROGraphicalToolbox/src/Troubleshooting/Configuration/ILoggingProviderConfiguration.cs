/*
 * Content provider configuration that adds a read-only Source string.
 */
namespace ALVATRO.GraphicalToolbox.Troubleshooting.Configuration
{
    public interface ILoggingProviderConfiguration : IContentProviderConfiguration
    {
        string Source { get; }
    }
}
