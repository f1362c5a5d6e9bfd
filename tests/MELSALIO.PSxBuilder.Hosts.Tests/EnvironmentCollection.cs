using Xunit;

namespace MELSALIO.PSxBuilder.Hosts.Tests
{
    /// <summary>
    /// The tests sharing the application's environment and the driver's singletons run one after the other.
    /// </summary>
    [CollectionDefinition("Environment")]
    public class EnvironmentCollection
    {
    }
}
