namespace ALVATRO.ToolPattern.DataExchange.Policies
{
    /// <summary>
    /// Provide publishing information to end point extensions to enable external data publication. 
    /// </summary>
    public interface IWorkbenchPublishingPolicy : IContainerPolicy
    {
        /// <summary>
        /// Publishes the specified data.
        /// </summary>
        /// <param name="publisher">The external data publisher.</param>
        /// <param name="sourceId">The module, which published the data. This can be in any form depending on a specific naming convention defined by a producer of data.</param>
        /// <param name="name">The name index of the published data. This can be in any form depending on a specific naming convention defined by a producer of data.</param>
        /// <param name="data">The data to publish.</param>
        void Publish(IExternalDataPublisher publisher, string sourceId, string name, DataItem data);
    }
}
