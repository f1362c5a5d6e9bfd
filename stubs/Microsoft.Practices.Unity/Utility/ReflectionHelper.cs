// Stand-in for Microsoft.Practices.Unity (the outside DI library), written for this project:
// generic-type helpers used by injection values.
using System;
using System.Linq;

namespace Microsoft.Practices.Unity.Utility
{
    public class ReflectionHelper
    {
        public ReflectionHelper(Type typeToReflect)
        {
            Type = typeToReflect;
        }

        public Type Type { get; }

        /// <summary>True when the type still contains generic parameters (T, IFoo&lt;T&gt; ...).</summary>
        public bool IsOpenGeneric
        {
            get { return Type.ContainsGenericParameters; }
        }

        /// <summary>Replaces each generic parameter by the argument at its position (e.g. IFoo&lt;T&gt; with [int] gives IFoo&lt;int&gt;).</summary>
        public Type GetClosedParameterType(Type[] genericArguments)
        {
            return Close(Type, genericArguments);
        }

        /// <summary>The argument given for the generic parameter named <paramref name="parameterName"/> (e.g. "TContract" of IExtensionPoint&lt;Foo&gt; gives Foo), or null.</summary>
        public Type GetNamedGenericParameter(string parameterName)
        {
            if (!Type.IsGenericType)
            {
                return null;
            }
            var parameters = Type.GetGenericTypeDefinition().GetGenericArguments();
            var index = Array.FindIndex(parameters, p => p.Name == parameterName);
            return index < 0 ? null : Type.GetGenericArguments()[index];
        }

        private static Type Close(Type type, Type[] genericArguments)
        {
            if (type.IsGenericParameter)
            {
                return genericArguments[type.GenericParameterPosition];
            }
            if (type.IsGenericType && type.ContainsGenericParameters)
            {
                return type.GetGenericTypeDefinition().MakeGenericType(type.GetGenericArguments().Select(a => Close(a, genericArguments)).ToArray());
            }
            return type;
        }
    }
}
