using System;
using Microsoft.Practices.ObjectBuilder2;
using Microsoft.Practices.Unity;

namespace ALVATRO.ToolPattern.Events.Unity
{
    /// <summary>
    /// Registration member that subscribes a method of each object the registration builds to a topic of the
    /// event broker.
    /// </summary>
    public class EventSubscriptionInjectionMember : InjectionMember
    {
        private readonly SubscriptionInfo subscriptionInfo;
        private readonly IUnityContainer container;

        public EventSubscriptionInjectionMember(SubscriptionInfo subscriptionInfo, IUnityContainer container)
        {
            Requires.NotNull(subscriptionInfo, "subscriptionInfo");
            Requires.NotNull(container, "container");
            this.subscriptionInfo = subscriptionInfo;
            this.container = container;
        }

        public override void AddPolicies(Type serviceType, Type implementationType, string name, IPolicyList policies)
        {
            EventBrokerExtension.Of(this.container).ConfigureEventSubscription(implementationType ?? serviceType, name, this.subscriptionInfo);
        }
    }
}
