// Stand-in for Microsoft.Practices.Unity (the outside DI library), written for this project:
// the build context and the built-in strategies and policies of the resolve pipeline.
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using Microsoft.Practices.ObjectBuilder2;

namespace Microsoft.Practices.Unity
{
    internal class BuilderContext : IBuilderContext
    {
        /// <param name="outerPolicies">The container's policies, or for a nested build the policies of the build that started it.</param>
        internal BuilderContext(UnityContainer container, NamedTypeBuildKey buildKey, object existing, ResolverOverride[] overrides, PolicyList outerPolicies)
        {
            Container = container;
            OriginalBuildKey = buildKey;
            BuildKey = buildKey;
            Existing = existing;
            Overrides = overrides ?? new ResolverOverride[0];
            Policies = new PolicyList(outerPolicies);
        }

        public NamedTypeBuildKey OriginalBuildKey { get; }

        public NamedTypeBuildKey BuildKey { get; set; }

        public object Existing { get; set; }

        public bool BuildComplete { get; set; }

        /// <summary>
        /// Reads fall through to the container's policies; a policy set here lasts for this build and
        /// the builds it starts (e.g. a strategy switching itself off for its nested build).
        /// </summary>
        public IPolicyList Policies { get; }

        internal UnityContainer Container { get; }

        internal ResolverOverride[] Overrides { get; }

        /// <summary>The lifetime found by the lifetime stage, which stores the result on the way back.</summary>
        internal LifetimeManager Lifetime { get; set; }

        public object NewBuildUp(NamedTypeBuildKey newBuildKey)
        {
            return NewBuildUp(newBuildKey, null);
        }

        public object NewBuildUp(NamedTypeBuildKey newBuildKey, Action<IBuilderContext> childCustomizationBlock)
        {
            var child = new BuilderContext(Container, newBuildKey, null, Overrides, (PolicyList)Policies);
            childCustomizationBlock?.Invoke(child);
            return Container.Build(child);
        }

        /// <summary>The resolver of the last override that handles <paramref name="dependencyType"/>, or null.</summary>
        internal IDependencyResolverPolicy GetOverriddenResolver(Type dependencyType)
        {
            return Overrides.Reverse().Select(o => o.GetResolver(this, dependencyType)).FirstOrDefault(r => r != null);
        }
    }

    /// <summary>Maps a registered type to its implementation; an open generic target is closed with the requested type's arguments.</summary>
    internal class BuildKeyMappingPolicy : IBuildKeyMappingPolicy
    {
        private readonly NamedTypeBuildKey target;

        internal BuildKeyMappingPolicy(NamedTypeBuildKey target)
        {
            this.target = target;
        }

        public NamedTypeBuildKey Map(NamedTypeBuildKey buildKey, IBuilderContext context)
        {
            var type = target.Type.IsGenericTypeDefinition && buildKey.Type.IsGenericType
                ? target.Type.MakeGenericType(buildKey.Type.GetGenericArguments())
                : target.Type;
            return new NamedTypeBuildKey(type, buildKey.Name);
        }
    }

    /// <summary>TypeMapping stage: replaces BuildKey by its registered mapping (one step).</summary>
    internal class BuildKeyMappingStrategy : BuilderStrategy
    {
        public override void PreBuildUp(IBuilderContext context)
        {
            var mapping = context.Policies.Get<IBuildKeyMappingPolicy>(context.BuildKey);
            if (mapping != null)
            {
                context.BuildKey = mapping.Map(context.BuildKey, context);
            }
        }
    }

    /// <summary>
    /// Lifetime stage: returns the stored instance of the (mapped) key and ends the build, or stores
    /// the built object afterwards. A lifetime registered for an open generic gets its own copy per
    /// closed type; a hierarchical lifetime gets its own copy per resolving container.
    /// </summary>
    internal class LifetimeStrategy : BuilderStrategy
    {
        public override void PreBuildUp(IBuilderContext context)
        {
            var builder = (BuilderContext)context;
            var policies = builder.Container.Policies;
            PolicyList owner;
            bool viaGeneric;
            var lifetime = (LifetimeManager)policies.Find(typeof(LifetimeManager), context.BuildKey, false, true, out owner, out viaGeneric);
            bool hierarchical = lifetime is HierarchicalLifetimeManager;
            if (lifetime != null && (viaGeneric || (hierarchical && owner != policies)))
            {
                var copy = (LifetimeManager)Activator.CreateInstance(lifetime.GetType());
                (hierarchical ? policies : owner).Set(typeof(LifetimeManager), copy, context.BuildKey);
                lifetime = copy;
            }
            builder.Lifetime = lifetime;
            var value = lifetime?.GetValue();
            if (value != null)
            {
                context.Existing = value;
                context.BuildComplete = true;
            }
        }

        public override void PostBuildUp(IBuilderContext context)
        {
            ((BuilderContext)context).Lifetime?.SetValue(context.Existing);
        }
    }

    /// <summary>Creation stage: runs the IBuildPlanPolicy set for the key, or the constructor plan.</summary>
    internal class BuildPlanStrategy : BuilderStrategy
    {
        public override void PreBuildUp(IBuilderContext context)
        {
            var plan = context.Policies.Get<IBuildPlanPolicy>(context.BuildKey) ?? ConstructorBuildPlan.Instance;
            plan.BuildUp(context);
        }
    }

    /// <summary>
    /// The default plan: calls the constructor chosen by InjectionConstructor, else the public one with
    /// the most parameters, resolving each parameter; then sets the InjectionProperty properties and
    /// calls the InjectionMethod methods.
    /// Dependency overrides of the Resolve call win over both.
    /// </summary>
    internal class ConstructorBuildPlan : IBuildPlanPolicy
    {
        internal static readonly ConstructorBuildPlan Instance = new ConstructorBuildPlan();

        public void BuildUp(IBuilderContext context)
        {
            var builder = (BuilderContext)context;
            var type = context.BuildKey.Type;
            if (context.Existing == null)
            {
                context.Existing = Construct(builder, type);
            }
            var properties = context.Policies.Get<PropertiesPolicy>(context.BuildKey);
            if (properties != null)
            {
                foreach (var pair in properties.Properties)
                {
                    var property = type.GetProperty(pair.Key) ?? throw new InvalidOperationException("The type " + type + " has no property " + pair.Key + ".");
                    property.SetValue(context.Existing, ResolveDependency(builder, property.PropertyType, pair.Value, type));
                }
            }
            var methods = context.Policies.Get<MethodsPolicy>(context.BuildKey);
            foreach (var call in methods?.Methods ?? Enumerable.Empty<Tuple<string, InjectionParameterValue[]>>())
            {
                var method = type.GetMethods().FirstOrDefault(m => m.Name == call.Item1 && Matches(m.GetParameters(), call.Item2))
                    ?? throw new InvalidOperationException("The type " + type + " has no method " + call.Item1 + " matching the InjectionMethod values.");
                Invoke(() => method.Invoke(context.Existing, method.GetParameters().Select((p, i) => ResolveDependency(builder, p.ParameterType, call.Item2[i], type)).ToArray()));
            }
        }

        private static object Construct(BuilderContext context, Type type)
        {
            // As in Unity, an array of T holds every named registration of T.
            if (type.IsArray && type.GetArrayRank() == 1)
            {
                var items = context.Container.ResolveAll(type.GetElementType()).ToArray();
                var array = Array.CreateInstance(type.GetElementType(), items.Length);
                Array.Copy(items, array, items.Length);
                return array;
            }
            if (type.IsInterface || type.IsAbstract || type.ContainsGenericParameters || type.IsPrimitive || type.IsArray || type == typeof(string))
            {
                throw new InvalidOperationException("The type " + type + " cannot be constructed; register a mapping, an instance or a factory for it.");
            }
            var constructors = type.GetConstructors();
            var policy = context.Policies.Get<ConstructorPolicy>(context.BuildKey);
            ConstructorInfo constructor;
            if (policy != null)
            {
                constructor = constructors.FirstOrDefault(c => Matches(c.GetParameters(), policy.Values))
                    ?? throw new InvalidOperationException("The type " + type + " has no constructor matching the InjectionConstructor values.");
            }
            else
            {
                constructor = constructors.OrderByDescending(c => c.GetParameters().Length).FirstOrDefault();
                if (constructor == null)
                {
                    return type.IsValueType ? Activator.CreateInstance(type) : throw new InvalidOperationException("The type " + type + " has no public constructor.");
                }
            }
            var parameters = constructor.GetParameters();
            var arguments = parameters.Select((p, i) => ResolveDependency(context, p.ParameterType, policy?.Values[i], type)).ToArray();
            return Invoke(() => constructor.Invoke(arguments));
        }

        private static object Invoke(Func<object> call)
        {
            try
            {
                return call();
            }
            catch (TargetInvocationException ex)
            {
                ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
                throw;
            }
        }

        private static bool Matches(ParameterInfo[] parameters, InjectionParameterValue[] values)
        {
            return parameters.Length == values.Length && parameters.Select((p, i) => values[i].MatchesType(p.ParameterType)).All(m => m);
        }

        private static object ResolveDependency(BuilderContext context, Type dependencyType, InjectionParameterValue value, Type typeToBuild)
        {
            var resolver = context.GetOverriddenResolver(dependencyType)
                ?? value?.GetResolverPolicy(typeToBuild)
                ?? new NamedTypeResolver(dependencyType, null);
            return resolver.Resolve(context);
        }
    }
}
