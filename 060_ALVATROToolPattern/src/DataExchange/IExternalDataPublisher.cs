using System;

namespace ALVATRO.ToolPattern.DataExchange
{
    /// <summary>
    /// Provide possibility to push data to data exchange data container in named way.
    /// </summary>
    /// <remarks>The publisher controls (publishes) indexing name based on source id and data name used and can be used to control required data.</remarks>
    public interface IExternalDataPublisher
    {
        /// <summary>
        /// Occurs when external publisher publish data.
        /// </summary>
        event EventHandler<ExternalDataPublishedEventArgs> Published;

        /// <summary>
        /// Publishes the data.
        /// </summary>
        /// <param name="sourceId">The module, which published the data.</param>
        /// <param name="name">The name index of the published data.</param>
        /// <param name="data">The data to publish.</param>
        void Publish(string sourceId, string name, object data);
    }
}
