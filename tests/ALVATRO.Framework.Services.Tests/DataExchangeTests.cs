/*
 * Builds a data container through the assembly's default bootstrap inside a test Unity container.
 * The stub publisher and the event broker are registered first, so the bootstrap uses them. The
 * facts check several things: registering and requesting data raise broker topics with the item,
 * and data published under another source id joins the container. They also check that
 * time-limited data is removed on expiry, except when its name was removed and registered again
 * first.
 */
using System;
using System.Linq;
using System.Threading;
using ALVATRO.ToolPattern.Configuration;
using ALVATRO.ToolPattern.DataExchange;
using ALVATRO.ToolPattern.DataExchange.Policies;
using ALVATRO.ToolPattern.Events;
using ALVATRO.ToolPattern.Unity;
using Microsoft.Practices.Unity;
using RegisterEventArgs = ALVATRO.ToolPattern.DataExchange.RegisterEventArgs;
using Xunit;

namespace ALVATRO.Framework.Services.Tests
{
    public class DataExchangeTests
    {
        /// <summary>
        /// The subscriber is wired to these two topics, so they must match the topics the container
        /// raises on.
        /// </summary>
        private const string RegisteredTopic = "http://vendor.example/workbench/data/registered";
        private const string RequestedTopic = "http://vendor.example/workbench/data/requested";

        /// <summary>
        /// Stands for the clipboard publisher (040), whose repository needs a Windows clipboard.
        /// </summary>
        private class Publisher : IExternalDataPublisher
        {
            public event EventHandler<ExternalDataPublishedEventArgs> Published;

            public string LastSourceId { get; private set; }

            /// <summary>
            /// Records the source id, then raises Published synchronously, so any subscriber has
            /// handled the item before Publish returns.
            /// </summary>
            public void Publish(string sourceId, string name, object data)
            {
                this.LastSourceId = sourceId;
                this.Published(this, new ExternalDataPublishedEventArgs(sourceId, name, data));
            }
        }

        /// <summary>
        /// Forwards registered data to the publisher; passing it to Register is what makes the
        /// container publish that item.
        /// </summary>
        private class PublishingPolicy : IWorkbenchPublishingPolicy
        {
            public void Publish(IExternalDataPublisher publisher, string sourceId, string name, DataItem data)
            {
                publisher.Publish(sourceId, name, data);
            }
        }

        /// <summary>
        /// The broker receives the handler names as strings, so renaming these methods breaks the
        /// wiring without a compile error.
        /// </summary>
        public class Subscriber
        {
            public RegisterEventArgs Registered { get; private set; }

            public RequestEventArgs Requested { get; private set; }

            public void OnRegistered(object sender, RegisterEventArgs e)
            {
                this.Registered = e;
            }

            public void OnRequested(object sender, RequestEventArgs e)
            {
                this.Requested = e;
            }
        }

        /// <summary>
        /// The broker and publisher are registered as instances before configuring, so the
        /// bootstrap's registrations receive these exact objects.
        /// </summary>
        private static IDataContainer Bootstrap(Publisher publisher, IEventBroker broker)
        {
            var container = TestContainer.Create();
            container.RegisterInstance<IEventBroker>(broker);
            container.RegisterInstance<IExternalDataPublisher>(publisher);
            // Looked up by full name in the assembly holding the data container; the true argument
            // makes a missing type throw here.
            Type bootstrap = typeof(Framework.DataExchange.DataContainer).Assembly.GetType("ALVATRO.Framework.DataExchange.Hosting.DefaultBootstrap", true);
            ((IConfigure<IUnityContainer>)Activator.CreateInstance(bootstrap, true)).Configure(container);
            return container.Resolve<IDataContainer>();
        }

        [Fact]
        public void RegisteredAndRequestedDataArePublishedOnTheirTopics()
        {
            var broker = new EventBroker();
            var subscriber = new Subscriber();
            broker.RegisterSubscriber(RegisteredTopic, subscriber, "OnRegistered");
            broker.RegisterSubscriber(RequestedTopic, subscriber, "OnRequested");
            IDataContainer data = Bootstrap(new Publisher(), broker);

            // The value comes first and the name second.
            data.Register("text", "selection");
            var items = data.Request("selection").ToList();

            Assert.Equal("selection", subscriber.Registered.Name);
            Assert.Equal("text", subscriber.Registered.DataItem.Data);
            Assert.Equal("selection", subscriber.Requested.Name);
            Assert.Equal("text", Assert.Single(items).Data);
        }

        [Fact]
        public void DataOfAnotherWorkbenchIsRegisteredButOwnPublicationsAreNotTwice()
        {
            var publisher = new Publisher();
            IDataContainer data = Bootstrap(publisher, new EventBroker());

            data.Register("own", "shared", new PublishingPolicy());
            // Simulates data arriving from another source under the same name as the container's
            // own item.
            publisher.Publish("other workbench", "shared", new DataItem("theirs"));

            Assert.NotNull(publisher.LastSourceId);
            // The expected order lists the other source's item first, and the own item only once.
            Assert.Equal(new object[] { "theirs", "own" }, data.Request("shared").Select(i => i.Data).ToArray());
        }

        [Fact]
        public void ExpiredDataIsRemovedUnlessItsNameWasRemovedBefore()
        {
            IDataContainer data = Bootstrap(new Publisher(), new EventBroker());
            // The fact waits for two removals: the explicit Remove of the replaced name and the
            // expiry of the 50 ms item.
            var removed = new CountdownEvent(2);
            data.Removed += (s, e) => removed.Signal();

            data.Register("soon gone", "expiring", new TimePeriodLifetimeManagementPolicy(TimeSpan.FromMilliseconds(50)));
            data.Register("old", "replaced", new TimePeriodLifetimeManagementPolicy(TimeSpan.FromMilliseconds(50)));
            // The old item goes before its 50 ms lifetime ends, and its name is registered again
            // without a lifetime.
            data.Remove("replaced");
            data.Register("new", "replaced");

            Assert.True(removed.Wait(TimeSpan.FromSeconds(5)));
            // The extra wait lets any still-pending 50 ms timer fire, so the last assertion shows
            // it did not take the new item.
            Thread.Sleep(200);
            Assert.Empty(data.Request("expiring"));
            Assert.Equal("new", Assert.Single(data.Request("replaced")).Data);
        }
    }
}
