using System.Collections.Generic;
using System.Linq;
using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.DataExchange;
using ALVATRO.ToolPattern.DataExchange.Policies;
using ALVATRO.ToolPattern.DataExchange.Strategies;

namespace ALVATRO.Framework.DataExchange
{
    /// <summary>
    /// Hands the data registered with lifetime policies to those policies, and removes the name from
    /// the container when a policy reports the data of that name expired.
    /// </summary>
    public class LifetimeManagementStrategy : IContainerStrategy
    {
        private readonly object syncObject = new object();

        /// <summary>
        /// The policies each name is waiting on. An expiry counts only while its policy is pending
        /// for the name, so a name removed (and perhaps registered again) before it expires is left alone.
        /// </summary>
        private readonly IDictionary<string, HashSet<ILifetimeManagementPolicy>> pending = new Dictionary<string, HashSet<ILifetimeManagementPolicy>>();

        /// <summary>
        /// Policies listened to; a policy shared by several registrations is subscribed once.
        /// </summary>
        private readonly HashSet<ILifetimeManagementPolicy> subscribed = new HashSet<ILifetimeManagementPolicy>();

        private IDataContainer container;

        public void Initialize(IDataContainer container)
        {
            Requires.NotNull(container, "container");

            this.container = container;
        }

        public void Register(ItemContext context)
        {
            Requires.NotNull(context, "context");

            foreach (ILifetimeManagementPolicy policy in context.Policies.OfType<ILifetimeManagementPolicy>())
            {
                lock (syncObject)
                {
                    HashSet<ILifetimeManagementPolicy> policies;
                    if (!pending.TryGetValue(context.Name, out policies))
                    {
                        policies = new HashSet<ILifetimeManagementPolicy>();
                        pending[context.Name] = policies;
                    }

                    policies.Add(policy);

                    if (subscribed.Add(policy))
                    {
                        policy.Expired += OnExpired;
                    }
                }

                policy.Register(context.Name, context.DataItem != null ? context.DataItem.Data : null);
            }
        }

        public void Request(ItemContext context)
        {
        }

        public void Remove(ItemContext context)
        {
            Requires.NotNull(context, "context");

            lock (syncObject)
            {
                pending.Remove(context.Name);
            }
        }

        private void OnExpired(object sender, DataExpiredEventArgs e)
        {
            lock (syncObject)
            {
                HashSet<ILifetimeManagementPolicy> policies;
                if (!pending.TryGetValue(e.Name, out policies) || !policies.Contains(sender))
                {
                    return;
                }

                pending.Remove(e.Name);
            }

            // Outside the lock: removing runs the strategies again, this one included.
            container.Remove(e.Name);
        }
    }
}
