// Stand-in for Microsoft.Practices.Unity (the outside DI library), written for this project:
// ObjectBuilder2 build keys, policies and the policy list the container consults.
using System;
using System.Collections.Generic;

namespace Microsoft.Practices.ObjectBuilder2
{
    /// <summary>Marker for anything stored in an <see cref="IPolicyList"/>.</summary>
    public interface IBuilderPolicy
    {
    }

    /// <summary>Creates (or completes) the object for a build key; replaces the default constructor-based plan.</summary>
    public interface IBuildPlanPolicy : IBuilderPolicy
    {
        void BuildUp(IBuilderContext context);
    }

    /// <summary>Maps a requested build key (e.g. an interface) to the key actually built.</summary>
    public interface IBuildKeyMappingPolicy : IBuilderPolicy
    {
        NamedTypeBuildKey Map(NamedTypeBuildKey buildKey, IBuilderContext context);
    }

    /// <summary>Produces the value of one dependency (a constructor parameter or a property).</summary>
    public interface IDependencyResolverPolicy : IBuilderPolicy
    {
        object Resolve(IBuilderContext context);
    }

    /// <summary>A type plus an optional registration name; the key of every build and policy.</summary>
    public class NamedTypeBuildKey
    {
        public NamedTypeBuildKey(Type type, string name)
        {
            Type = type;
            Name = string.IsNullOrEmpty(name) ? null : name;
        }

        public Type Type { get; }

        public string Name { get; }

        public override bool Equals(object obj)
        {
            var other = obj as NamedTypeBuildKey;
            return other != null && other.Type == Type && other.Name == Name;
        }

        public override int GetHashCode()
        {
            return (Type == null ? 0 : Type.GetHashCode()) ^ (Name == null ? 0 : Name.GetHashCode());
        }

        public override string ToString()
        {
            return Name == null ? Type.ToString() : Type + " (name '" + Name + "')";
        }
    }

    /// <summary>
    /// Policies by policy interface and build key. A child container's list falls back to its parent's.
    /// Get also falls back from a closed generic key (Foo&lt;int&gt;) to its open definition (Foo&lt;&gt;).
    /// Setting a null policy hides any policy of the parent for that key.
    /// </summary>
    public interface IPolicyList
    {
        IBuilderPolicy Get(Type policyInterface, object buildKey, bool localOnly);

        IBuilderPolicy GetNoDefault(Type policyInterface, object buildKey, bool localOnly);

        void Set(Type policyInterface, IBuilderPolicy policy, object buildKey);
    }

    public static class PolicyListExtensions
    {
        public static TPolicy Get<TPolicy>(this IPolicyList policies, object buildKey) where TPolicy : IBuilderPolicy
        {
            return (TPolicy)policies.Get(typeof(TPolicy), buildKey, false);
        }

        public static TPolicy GetNoDefault<TPolicy>(this IPolicyList policies, object buildKey, bool localOnly) where TPolicy : IBuilderPolicy
        {
            return (TPolicy)policies.GetNoDefault(typeof(TPolicy), buildKey, localOnly);
        }

        public static void Set<TPolicy>(this IPolicyList policies, TPolicy policy, object buildKey) where TPolicy : IBuilderPolicy
        {
            policies.Set(typeof(TPolicy), policy, buildKey);
        }
    }

    internal class PolicyList : IPolicyList
    {
        private readonly PolicyList parent;
        private readonly Dictionary<Tuple<Type, object>, IBuilderPolicy> policies = new Dictionary<Tuple<Type, object>, IBuilderPolicy>();

        internal PolicyList(PolicyList parent)
        {
            this.parent = parent;
        }

        internal IEnumerable<IBuilderPolicy> LocalPolicies
        {
            get { return policies.Values; }
        }

        public IBuilderPolicy Get(Type policyInterface, object buildKey, bool localOnly)
        {
            PolicyList owner;
            bool viaGeneric;
            return Find(policyInterface, buildKey, localOnly, true, out owner, out viaGeneric);
        }

        public IBuilderPolicy GetNoDefault(Type policyInterface, object buildKey, bool localOnly)
        {
            PolicyList owner;
            bool viaGeneric;
            return Find(policyInterface, buildKey, localOnly, false, out owner, out viaGeneric);
        }

        public void Set(Type policyInterface, IBuilderPolicy policy, object buildKey)
        {
            policies[Tuple.Create(policyInterface, buildKey)] = policy;
        }

        /// <summary>
        /// Looks in this list, then in the parents. In each list the exact key wins over the open
        /// generic key. Reports the list that held the policy and whether the generic key matched.
        /// </summary>
        internal IBuilderPolicy Find(Type policyInterface, object buildKey, bool localOnly, bool tryGeneric, out PolicyList owner, out bool viaGeneric)
        {
            var key = buildKey as NamedTypeBuildKey;
            var genericKey = tryGeneric && key != null && key.Type.IsGenericType && !key.Type.IsGenericTypeDefinition
                ? new NamedTypeBuildKey(key.Type.GetGenericTypeDefinition(), key.Name)
                : null;
            for (var list = this; list != null; list = localOnly ? null : list.parent)
            {
                IBuilderPolicy policy;
                viaGeneric = false;
                owner = list;
                if (list.policies.TryGetValue(Tuple.Create(policyInterface, buildKey), out policy))
                {
                    return policy;
                }
                viaGeneric = true;
                if (genericKey != null && list.policies.TryGetValue(Tuple.Create(policyInterface, (object)genericKey), out policy))
                {
                    return policy;
                }
            }
            owner = null;
            viaGeneric = false;
            return null;
        }
    }
}
