using System;

namespace ALVATRO.ToolPattern.Events.Unity
{
    /// <summary>
    /// Specifies configuration extension for <see cref="EventBrokerExtension"/>.
    /// </summary>
    /// <seealso cref="EventBrokerExtension"/>
    public interface IEventBrokerExtensionConfigurator
    {
        /// <summary>
        /// Configures event publication based on specified event type.
        /// </summary>
        /// <param name="type">The event type.</param>
        /// <param name="name">The name.</param>
        /// <param name="publicationInfo">The event publication info.</param>
        void ConfigureEventPublication(Type type, string name, PublicationInfo publicationInfo);

        /// <summary>
        /// Configures event subscription based on specified event type.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <param name="name">The name.</param>
        /// <param name="subscriptionInfo">The event subscription info.</param>
        void ConfigureEventSubscription(Type type, string name, SubscriptionInfo subscriptionInfo);
    }
}
