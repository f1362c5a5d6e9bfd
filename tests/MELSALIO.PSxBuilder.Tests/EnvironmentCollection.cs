using Xunit;

namespace MELSALIO.PSxBuilder.Tests
{
    /// <summary>
    /// The tests sharing the application's environment and its single workspace run one after the other.
    /// </summary>
    [CollectionDefinition("Environment")]
    public class EnvironmentCollection
    {
    }
}
