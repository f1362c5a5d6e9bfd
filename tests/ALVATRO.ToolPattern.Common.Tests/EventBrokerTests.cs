/*
 * Tests EventBroker, which connects publishers and subscribers by topic string and by the name of
 * an event or handler method. Publisher raises Changed, and Subscriber records the sender it
 * receives. The tests check that only the topic's subscribers are reached, that unregistering
 * detaches, that injection members wire up objects the container builds, and that unknown member
 * names are rejected.
 */
using System;
using ALVATRO.ToolPattern.Events;
using ALVATRO.ToolPattern.Events.Unity;
using ALVATRO.ToolPattern.Unity;
using Microsoft.Practices.Unity;
using Xunit;

namespace ALVATRO.ToolPattern.Common.Tests
{
    public class EventBrokerTests
    {
        public class Publisher
        {
            public event EventHandler Changed;

            public void Change()
            {
                // Raises Changed with no null check, so a Change with no handler attached throws.
                this.Changed(this, EventArgs.Empty);
            }
        }

        public class Subscriber
        {
            public object LastSender { get; private set; }

            public void OnChanged(object sender, EventArgs e)
            {
                this.LastSender = sender;
            }
        }

        [Fact]
        public void PublishedEventReachesTheSubscribersOfItsTopicOnly()
        {
            var broker = new EventBroker();
            var publisher = new Publisher();
            var subscriber = new Subscriber();
            var other = new Subscriber();
            broker.RegisterPublisher("topic/changed", publisher, "Changed");
            broker.RegisterSubscriber("topic/changed", subscriber, "OnChanged");
            // A subscriber on another topic, which must receive nothing.
            broker.RegisterSubscriber("topic/other", other, "OnChanged");

            publisher.Change();

            Assert.Same(publisher, subscriber.LastSender);
            Assert.Null(other.LastSender);
        }

        [Fact]
        public void UnregisteredPublisherNoLongerReachesSubscribers()
        {
            var broker = new EventBroker();
            var publisher = new Publisher();
            var subscriber = new Subscriber();
            broker.RegisterPublisher("topic", publisher, "Changed");
            broker.RegisterSubscriber("topic", subscriber, "OnChanged");
            broker.UnregisterPublisher("topic", publisher, "Changed");
            // After unregistering, the broker no longer has a handler on Changed; this empty
            // handler keeps Change from throwing on a null event.
            publisher.Changed += delegate { };

            publisher.Change();

            Assert.Null(subscriber.LastSender);
        }

        [Fact]
        public void RegistrationMembersWireBuiltObjectsToTheBroker()
        {
            var container = TestContainer.Create();
            container.RegisterSingleton<IEventBroker, EventBroker>();
            // The injection members take the container, and they connect each instance to the
            // broker's topic when the container builds it.
            container.RegisterSingleton<Publisher>(new EventPublicationInjectionMember(new PublicationInfo("topic", "Changed"), container));
            container.RegisterSingleton<Subscriber>(new EventSubscriptionInjectionMember(new SubscriptionInfo("topic", "OnChanged"), container));
            var subscriber = container.Resolve<Subscriber>();
            var publisher = container.Resolve<Publisher>();

            publisher.Change();

            Assert.Same(publisher, subscriber.LastSender);
        }

        [Fact]
        public void UnknownEventOrHandlerIsRejected()
        {
            var broker = new EventBroker();

            // Names that are no event or method of the object raise ArgumentException for both
            // publishers and subscribers.
            Assert.Throws<ArgumentException>(() => broker.RegisterPublisher("topic", new Publisher(), "Missing"));
            Assert.Throws<ArgumentException>(() => broker.RegisterSubscriber("topic", new Subscriber(), "Missing"));
        }
    }
}
