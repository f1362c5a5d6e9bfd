using System;
using System.Linq;
using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.DataExchange;
using ALVATRO.ToolPattern.DataExchange.Policies;
using ALVATRO.ToolPattern.DataExchange.Strategies;

namespace ALVATRO.Framework.DataExchange
{
    /// <summary>
    /// Keeps the data container in step with the other workbenches through the external data
    /// publisher: data registered with workbench publishing policies is published under this
    /// workbench's source id, and data published by another source is registered in the container
    /// (without policies, so it is not published again).
    /// </summary>
    public class WorkbenchSynchronizationStrategy : IContainerStrategy
    {
        private readonly IExternalDataPublisher publisher;

        /// <summary>
        /// Tells this workbench's own publications apart when the publisher reports them back.
        /// </summary>
        private readonly string sourceId = Guid.NewGuid().ToString();

        private IDataContainer container;

        public WorkbenchSynchronizationStrategy(IExternalDataPublisher publisher)
        {
            Requires.NotNull(publisher, "publisher");

            this.publisher = publisher;
        }

        public void Initialize(IDataContainer container)
        {
            Requires.NotNull(container, "container");

            this.container = container;
            publisher.Published += OnPublished;
        }

        public void Register(ItemContext context)
        {
            Requires.NotNull(context, "context");

            foreach (IWorkbenchPublishingPolicy policy in context.Policies.OfType<IWorkbenchPublishingPolicy>())
            {
                policy.Publish(publisher, sourceId, context.Name, context.DataItem);
            }
        }

        public void Request(ItemContext context)
        {
        }

        public void Remove(ItemContext context)
        {
        }

        private void OnPublished(object sender, ExternalDataPublishedEventArgs e)
        {
            if (e.SourceId == sourceId)
            {
                return;
            }

            container.Register(e.Data as DataItem ?? new DataItem(e.Data), e.Name);
        }
    }
}
