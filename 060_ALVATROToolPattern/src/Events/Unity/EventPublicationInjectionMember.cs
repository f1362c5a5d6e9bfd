/*
 * Holds an event publication and the container it belongs to. When Unity applies the
 * registration's policies, it hands the publication to ConfigureEventPublication on
 * EventBrokerExtension.Of for that container, keyed by the registered type and name.
 */
using System;
using Microsoft.Practices.ObjectBuilder2;
using Microsoft.Practices.Unity;

namespace ALVATRO.ToolPattern.Events.Unity
{
    /// <summary>
    /// Registration member that publishes an event of each object the registration builds on the event broker.
    /// </summary>
    public class EventPublicationInjectionMember : InjectionMember
    {
        private readonly PublicationInfo publicationInfo;
        private readonly IUnityContainer container;

        public EventPublicationInjectionMember(PublicationInfo publicationInfo, IUnityContainer container)
        {
            Requires.NotNull(publicationInfo, "publicationInfo");
            Requires.NotNull(container, "container");
            this.publicationInfo = publicationInfo;
            this.container = container;
        }

        public override void AddPolicies(Type serviceType, Type implementationType, string name, IPolicyList policies)
        {
            // Uses the implementation type when the registration gives one, and falls back to the
            // service type when it has no mapping.
            EventBrokerExtension.Of(this.container).ConfigureEventPublication(implementationType ?? serviceType, name, this.publicationInfo);
        }
    }
}
