// Stand-in for Microsoft.Practices.Unity (the outside DI library), written for this project:
// the container. Registrations are stored as ObjectBuilder2 policies; Resolve runs the staged
// strategy chain (Setup, TypeMapping, Lifetime, Creation, Initialization) on a build context.
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Practices.ObjectBuilder2;
using Microsoft.Practices.Unity.ObjectBuilder;

namespace Microsoft.Practices.Unity
{
    /// <summary>
    /// Keeps registrations as policies in a policy list that falls back to the parent's, and
    /// resolves by running the staged strategy chain on a build context: PreBuildUp in stage order
    /// until a strategy sets BuildComplete, then PostBuildUp in reverse. Only the root container
    /// adds the built-in strategies, and child containers run them through the parent's chain.
    /// </summary>
    public class UnityContainer : IUnityContainer
    {
        private readonly UnityContainer parent;
        private readonly StagedStrategyChain<UnityBuildStage> strategies;
        private readonly ExtensionContext extensionContext;
        private readonly List<UnityContainerExtension> extensions = new List<UnityContainerExtension>();
        private readonly Dictionary<NamedTypeBuildKey, ContainerRegistration> registrations = new Dictionary<NamedTypeBuildKey, ContainerRegistration>();

        public UnityContainer()
            : this(null)
        {
        }

        private UnityContainer(UnityContainer parent)
        {
            this.parent = parent;
            Policies = new PolicyList(parent?.Policies);
            strategies = new StagedStrategyChain<UnityBuildStage>(parent?.strategies);
            extensionContext = new ExtensionContext(this, strategies);
            AddBuiltInStrategies();
            // Every container resolves IUnityContainer to itself unless something else is registered.
            RegisterInstance(typeof(IUnityContainer), null, this, new ContainerLifetimeManager());
        }

        internal PolicyList Policies { get; }

        public IUnityContainer Parent
        {
            get { return parent; }
        }

        public IEnumerable<ContainerRegistration> Registrations
        {
            get
            {
                var seen = new HashSet<NamedTypeBuildKey>();
                var result = new List<ContainerRegistration>();
                for (var container = this; container != null; container = container.parent)
                {
                    result.AddRange(container.registrations.Where(r => seen.Add(r.Key)).Select(r => r.Value));
                }
                return result;
            }
        }

        public IUnityContainer RegisterType(Type from, Type to, string name, LifetimeManager lifetimeManager, params InjectionMember[] injectionMembers)
        {
            // Unlike Unity, which throws ArgumentException when a non-generic from is not
            // assignable from a non-generic to, this stub makes no such check.
            var registeredType = from ?? to;
            var key = new NamedTypeBuildKey(to, name);
            // A self registration stores a null mapping, which hides an older mapping (here or in a parent).
            var mapping = registeredType == to ? null : new BuildKeyMappingPolicy(key);
            Policies.Set<IBuildKeyMappingPolicy>(mapping, new NamedTypeBuildKey(registeredType, name));
            // Lifetimes belong to the implementation key; null (transient) hides an older lifetime.
            Policies.Set<LifetimeManager>(lifetimeManager, key);
            foreach (var member in injectionMembers)
            {
                member.AddPolicies(registeredType, to, key.Name, Policies);
            }
            registrations[new NamedTypeBuildKey(registeredType, name)] = new ContainerRegistration(registeredType, to, key.Name, lifetimeManager);
            extensionContext.OnRegistering(this, new RegisterEventArgs(from, to, name));
            return this;
        }

        public IUnityContainer RegisterInstance(Type t, string name, object instance, LifetimeManager lifetime)
        {
            // Unlike Unity, which throws when the instance is not assignable to t, this stub
            // stores any instance.
            var key = new NamedTypeBuildKey(t, name);
            lifetime = lifetime ?? new ContainerControlledLifetimeManager();
            lifetime.SetValue(instance);
            Policies.Set<IBuildKeyMappingPolicy>(null, key);
            Policies.Set(lifetime, key);
            registrations[key] = new ContainerRegistration(t, t, key.Name, lifetime);
            extensionContext.OnRegisteringInstance(this, new RegisterInstanceEventArgs(t, name));
            return this;
        }

        public object Resolve(Type t, string name, params ResolverOverride[] resolverOverrides)
        {
            return BuildUp(t, null, name, resolverOverrides);
        }

        public IEnumerable<object> ResolveAll(Type t, params ResolverOverride[] resolverOverrides)
        {
            var names = Registrations
                .Where(r => r.Name != null && (r.RegisteredType == t || (t.IsGenericType && r.RegisteredType == t.GetGenericTypeDefinition())))
                .Select(r => r.Name)
                .Distinct()
                .ToList();
            return names.Select(name => Resolve(t, name, resolverOverrides)).ToList();
        }

        public object BuildUp(Type t, object existing, string name, params ResolverOverride[] resolverOverrides)
        {
            try
            {
                return Build(new BuilderContext(this, new NamedTypeBuildKey(t, name), existing, resolverOverrides, Policies));
            }
            catch (Exception ex) when (!(ex is ResolutionFailedException))
            {
                throw new ResolutionFailedException(t, name, ex);
            }
        }

        public void Teardown(object o)
        {
            var context = new BuilderContext(this, new NamedTypeBuildKey(o.GetType(), null), o, null, Policies);
            var chain = strategies.MakeStrategyList();
            chain.ForEach(s => s.PreTearDown(context));
            Enumerable.Reverse(chain).ToList().ForEach(s => s.PostTearDown(context));
        }

        public IUnityContainer AddExtension(UnityContainerExtension extension)
        {
            extensions.Add(extension);
            extension.InitializeExtension(extensionContext);
            return this;
        }

        public object Configure(Type configurationInterface)
        {
            return extensions.FirstOrDefault(configurationInterface.IsInstanceOfType);
        }

        public IUnityContainer RemoveAllExtensions()
        {
            // Unlike Unity, which also clears its policies and registered names here, this stub
            // keeps every registration and only rebuilds the strategy chain.
            extensions.ForEach(e => e.Remove());
            extensions.Clear();
            strategies.Clear();
            AddBuiltInStrategies();
            return this;
        }

        public IUnityContainer CreateChildContainer()
        {
            return new UnityContainer(this);
        }

        /// <summary>Clears the instances this container holds; singletons it owns are disposed.</summary>
        public void Dispose()
        {
            foreach (var lifetime in Policies.LocalPolicies.OfType<LifetimeManager>().Distinct().ToList())
            {
                lifetime.RemoveValue();
            }
        }

        /// <summary>
        /// One build: PreBuildUp of each strategy in stage order until one sets BuildComplete, then
        /// PostBuildUp of those strategies in reverse order.
        /// </summary>
        internal object Build(BuilderContext context)
        {
            var chain = strategies.MakeStrategyList();
            int i = 0;
            for (; i < chain.Count; i++)
            {
                chain[i].PreBuildUp(context);
                if (context.BuildComplete)
                {
                    break;
                }
            }
            for (i = Math.Min(i, chain.Count - 1); i >= 0; i--)
            {
                chain[i].PostBuildUp(context);
            }
            return context.Existing;
        }

        /// <summary>The built-in stages live in the root chain; a child's chain runs them through its parent.</summary>
        private void AddBuiltInStrategies()
        {
            if (parent == null)
            {
                strategies.Add(new BuildKeyMappingStrategy(), UnityBuildStage.TypeMapping);
                strategies.Add(new LifetimeStrategy(), UnityBuildStage.Lifetime);
                strategies.Add(new BuildPlanStrategy(), UnityBuildStage.Creation);
            }
        }
    }
}
