/*
 * A Unity extension that records, for each type and registration name, which events to publish and
 * which methods to subscribe. It installs a strategy that runs after each object is built. When
 * the built object's type and name have records, the strategy resolves the IEventBroker from the
 * container and registers the object once for each record. Records must be configured before the
 * objects are built, since registration happens only during build-up.
 */
using System;
using System.Collections.Generic;
using Microsoft.Practices.ObjectBuilder2;
using Microsoft.Practices.Unity;
using Microsoft.Practices.Unity.ObjectBuilder;

namespace ALVATRO.ToolPattern.Events.Unity
{
    /// <summary>
    /// Container extension that registers the objects it builds with the <see cref="IEventBroker"/> as the
    /// publishers and subscribers that <see cref="EventPublicationInjectionMember"/> and
    /// <see cref="EventSubscriptionInjectionMember"/> configured for their type and name.
    /// </summary>
    public class EventBrokerExtension : UnityContainerExtension, IEventBrokerExtensionConfigurator
    {
        /// <summary>
        /// Keyed by the concrete type and registration name; each key can hold several records.
        /// </summary>
        private readonly Dictionary<NamedTypeBuildKey, List<PublicationInfo>> publications = new Dictionary<NamedTypeBuildKey, List<PublicationInfo>>();
        private readonly Dictionary<NamedTypeBuildKey, List<SubscriptionInfo>> subscriptions = new Dictionary<NamedTypeBuildKey, List<SubscriptionInfo>>();

        /// <summary>Gets the configurator of <paramref name="container"/>, adding the extension when it is not there yet.</summary>
        internal static IEventBrokerExtensionConfigurator Of(IUnityContainer container)
        {
            Requires.NotNull(container, "container");
            // Configure returns null when no extension of the container implements the interface,
            // so the extension is added only once per container.
            IEventBrokerExtensionConfigurator configurator = container.Configure<IEventBrokerExtensionConfigurator>();
            if (configurator == null)
            {
                container.AddExtension(new EventBrokerExtension());
                configurator = container.Configure<IEventBrokerExtensionConfigurator>();
            }

            return configurator;
        }

        public void ConfigureEventPublication(Type type, string name, PublicationInfo publicationInfo)
        {
            // Repeated calls for the same key append, so configuring one event twice registers the
            // object twice.
            Add(this.publications, new NamedTypeBuildKey(type, name), publicationInfo);
        }

        public void ConfigureEventSubscription(Type type, string name, SubscriptionInfo subscriptionInfo)
        {
            Add(this.subscriptions, new NamedTypeBuildKey(type, name), subscriptionInfo);
        }

        protected override void Initialize()
        {
            // The strategy runs in the Initialization stage, after construction and injection, so
            // a built object is registered only once it is complete.
            this.Context.Strategies.Add(new RegistrationStrategy(this), UnityBuildStage.Initialization);
        }

        private static void Add<T>(Dictionary<NamedTypeBuildKey, List<T>> map, NamedTypeBuildKey key, T info)
        {
            List<T> list;
            if (!map.TryGetValue(key, out list))
            {
                map[key] = list = new List<T>();
            }

            list.Add(info);
        }

        private sealed class RegistrationStrategy : BuilderStrategy
        {
            private readonly EventBrokerExtension extension;

            internal RegistrationStrategy(EventBrokerExtension extension)
            {
                this.extension = extension;
            }

            public override void PostBuildUp(IBuilderContext context)
            {
                // A build that produced no object has nothing to register.
                object built = context.Existing;
                if (built == null)
                {
                    return;
                }

                // The key uses the built object's runtime type with the requested name. Resolving
                // an interface mapped to a class Foo under "a" looks up (Foo, "a"), so records
                // must name the concrete class.
                NamedTypeBuildKey key = new NamedTypeBuildKey(built.GetType(), context.BuildKey.Name);
                List<PublicationInfo> publicationList;
                List<SubscriptionInfo> subscriptionList;
                bool publishes = this.extension.publications.TryGetValue(key, out publicationList);
                bool subscribes = this.extension.subscriptions.TryGetValue(key, out subscriptionList);
                if (!publishes && !subscribes)
                {
                    return;
                }

                // The broker is resolved only when this object has records, so an IEventBroker
                // must be resolvable from the container then.
                IEventBroker broker = this.extension.Container.Resolve<IEventBroker>();
                // A missing list becomes an empty one, so an object that only subscribes skips
                // this loop.
                foreach (PublicationInfo info in publishes ? publicationList : new List<PublicationInfo>())
                {
                    broker.RegisterPublisher(info.Topic, built, info.EventName);
                }

                foreach (SubscriptionInfo info in subscribes ? subscriptionList : new List<SubscriptionInfo>())
                {
                    // Publishers are registered before subscribers, so the object is already a
                    // publisher when its subscriptions are stored.
                    broker.RegisterSubscriber(info.Topic, built, info.MethodName);
                }
            }
        }
    }
}
