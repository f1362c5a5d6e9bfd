// Stand-in for Microsoft.Practices.Unity (the outside DI library), written for this project:
// injection members (registration-time configuration stored as policies) and injection values.
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Practices.ObjectBuilder2;
using Microsoft.Practices.Unity.Utility;

namespace Microsoft.Practices.Unity
{
    /// <summary>Configuration attached to a registration; it stores its policies under the implementation type and name.</summary>
    public abstract class InjectionMember
    {
        public abstract void AddPolicies(Type serviceType, Type implementationType, string name, IPolicyList policies);

        /// <summary>The policy set here for <paramref name="key"/>, set first if there is none.</summary>
        internal static TPolicy LocalPolicy<TPolicy>(IPolicyList policies, NamedTypeBuildKey key) where TPolicy : class, IBuilderPolicy, new()
        {
            var policy = policies.GetNoDefault<TPolicy>(key, true);
            if (policy == null)
            {
                policy = new TPolicy();
                policies.Set(policy, key);
            }
            return policy;
        }
    }

    /// <summary>Selects the constructor whose parameters match the given values (values, or InjectionParameterValue objects).</summary>
    public class InjectionConstructor : InjectionMember
    {
        private readonly InjectionParameterValue[] parameterValues;

        public InjectionConstructor(params object[] parameterValues)
        {
            this.parameterValues = parameterValues.Select(InjectionParameterValue.ToParameter).ToArray();
        }

        public override void AddPolicies(Type serviceType, Type implementationType, string name, IPolicyList policies)
        {
            policies.Set(new ConstructorPolicy(parameterValues), new NamedTypeBuildKey(implementationType, name));
        }
    }

    /// <summary>Sets a property after construction: to the given value, or to the resolved property type.</summary>
    public class InjectionProperty : InjectionMember
    {
        private readonly string propertyName;
        private readonly InjectionParameterValue value;

        public InjectionProperty(string propertyName)
        {
            this.propertyName = propertyName;
        }

        public InjectionProperty(string propertyName, object propertyValue)
        {
            this.propertyName = propertyName;
            value = InjectionParameterValue.ToParameter(propertyValue);
        }

        public override void AddPolicies(Type serviceType, Type implementationType, string name, IPolicyList policies)
        {
            LocalPolicy<PropertiesPolicy>(policies, new NamedTypeBuildKey(implementationType, name)).Properties[propertyName] = value;
        }
    }

    /// <summary>Calls a method after construction and property injection, with the given values (values, or InjectionParameterValue objects).</summary>
    public class InjectionMethod : InjectionMember
    {
        private readonly string methodName;
        private readonly InjectionParameterValue[] parameterValues;

        public InjectionMethod(string methodName, params object[] methodParameters)
        {
            this.methodName = methodName;
            parameterValues = methodParameters.Select(InjectionParameterValue.ToParameter).ToArray();
        }

        public override void AddPolicies(Type serviceType, Type implementationType, string name, IPolicyList policies)
        {
            LocalPolicy<MethodsPolicy>(policies, new NamedTypeBuildKey(implementationType, name)).Methods.Add(Tuple.Create(methodName, parameterValues));
        }
    }

    internal class ConstructorPolicy : IBuilderPolicy
    {
        internal ConstructorPolicy(InjectionParameterValue[] values)
        {
            Values = values;
        }

        internal InjectionParameterValue[] Values { get; }
    }

    /// <summary>Properties to inject by name; a null value means "resolve the property type".</summary>
    internal class PropertiesPolicy : IBuilderPolicy
    {
        internal readonly Dictionary<string, InjectionParameterValue> Properties = new Dictionary<string, InjectionParameterValue>();
    }

    /// <summary>Methods to call by name, in order of registration, with their values.</summary>
    internal class MethodsPolicy : IBuilderPolicy
    {
        internal readonly List<Tuple<string, InjectionParameterValue[]>> Methods = new List<Tuple<string, InjectionParameterValue[]>>();
    }

    /// <summary>A value for a constructor parameter or property, turned into a resolver at build time.</summary>
    public abstract class InjectionParameterValue
    {
        /// <summary>Whether this value can be passed to a parameter of type <paramref name="t"/>.</summary>
        public abstract bool MatchesType(Type t);

        /// <summary>The resolver for the value; <paramref name="typeToBuild"/> is the (closed) type being built.</summary>
        public abstract IDependencyResolverPolicy GetResolverPolicy(Type typeToBuild);

        internal static InjectionParameterValue ToParameter(object value)
        {
            return value as InjectionParameterValue ?? new InstanceValue(value);
        }
    }

    /// <summary>An injection value of a known type (which may be an open generic, closed at build time).</summary>
    public abstract class TypedInjectionValue : InjectionParameterValue
    {
        protected TypedInjectionValue(Type parameterType)
        {
            ParameterType = parameterType;
        }

        public Type ParameterType { get; }

        public override bool MatchesType(Type t)
        {
            if (!ParameterType.ContainsGenericParameters)
            {
                return t.IsAssignableFrom(ParameterType);
            }
            return ParameterType.IsGenericParameter
                || (t.IsGenericType && ParameterType.IsGenericType && t.GetGenericTypeDefinition() == ParameterType.GetGenericTypeDefinition());
        }
    }

    /// <summary>Resolves the parameter from the container, optionally under a name.</summary>
    public class ResolvedParameter : TypedInjectionValue
    {
        private readonly string name;

        public ResolvedParameter(Type parameterType)
            : this(parameterType, null)
        {
        }

        public ResolvedParameter(Type parameterType, string name)
            : base(parameterType)
        {
            this.name = name;
        }

        public override IDependencyResolverPolicy GetResolverPolicy(Type typeToBuild)
        {
            var helper = new ReflectionHelper(ParameterType);
            var type = helper.IsOpenGeneric ? helper.GetClosedParameterType(typeToBuild.GetGenericArguments()) : ParameterType;
            return new NamedTypeResolver(type, name);
        }
    }

    public class ResolvedParameter<TParameter> : ResolvedParameter
    {
        public ResolvedParameter()
            : base(typeof(TParameter))
        {
        }

        public ResolvedParameter(string name)
            : base(typeof(TParameter), name)
        {
        }
    }

    /// <summary>A plain value given at registration.</summary>
    internal class InstanceValue : InjectionParameterValue
    {
        private readonly object value;

        internal InstanceValue(object value)
        {
            this.value = value;
        }

        public override bool MatchesType(Type t)
        {
            return value == null ? !t.IsValueType : t.IsInstanceOfType(value);
        }

        public override IDependencyResolverPolicy GetResolverPolicy(Type typeToBuild)
        {
            return new ValueResolver(value);
        }
    }

    internal class ValueResolver : IDependencyResolverPolicy
    {
        private readonly object value;

        internal ValueResolver(object value)
        {
            this.value = value;
        }

        public object Resolve(IBuilderContext context)
        {
            return value;
        }
    }

    internal class NamedTypeResolver : IDependencyResolverPolicy
    {
        private readonly NamedTypeBuildKey key;

        internal NamedTypeResolver(Type type, string name)
        {
            key = new NamedTypeBuildKey(type, name);
        }

        public object Resolve(IBuilderContext context)
        {
            return context.NewBuildUp(key);
        }
    }

    /// <summary>Replaces dependencies during one Resolve call (the whole object graph, not the requested object itself).</summary>
    public abstract class ResolverOverride
    {
        /// <summary>The resolver to use for a dependency of <paramref name="dependencyType"/>, or null if not overridden.</summary>
        public abstract IDependencyResolverPolicy GetResolver(IBuilderContext context, Type dependencyType);
    }

    /// <summary>Every dependency of exactly the given type gets the given value.</summary>
    public class DependencyOverride : ResolverOverride
    {
        private readonly Type typeToConstruct;
        private readonly object dependencyValue;

        public DependencyOverride(Type typeToConstruct, object dependencyValue)
        {
            this.typeToConstruct = typeToConstruct;
            this.dependencyValue = dependencyValue;
        }

        public override IDependencyResolverPolicy GetResolver(IBuilderContext context, Type dependencyType)
        {
            return dependencyType == typeToConstruct ? new ValueResolver(dependencyValue) : null;
        }
    }
}
