/*
 * Supplies a constructor or method parameter that is resolved from the nearest container in which
 * the type being built is registered, and not from the container the request started in.
 * GetResolverPolicy closes the parameter type when it is an open generic and wraps it with the
 * name in a private policy. During build-up, that policy walks up the container chain from the
 * resolving container.
 */
using System;
using Microsoft.Practices.ObjectBuilder2;
using Microsoft.Practices.Unity;
using Microsoft.Practices.Unity.Utility;

namespace ALVATRO.ToolPattern.Unity {

    public class LocalResolvedParameter: TypedInjectionValue {

        private readonly string name;

        public LocalResolvedParameter(Type parameterType, string name): base(parameterType) {
            this.name = name;
        }

        public LocalResolvedParameter(Type parameterType): this(parameterType, null) {
        }

        /// <summary>
        /// For an open generic parameter type, the type is closed with the generic arguments of the
        /// type being built; for example, an open IRepo&lt;&gt; parameter on Service&lt;Order&gt;
        /// becomes IRepo&lt;Order&gt;.
        /// </summary>
        public override IDependencyResolverPolicy GetResolverPolicy(Type typeToBuild) {
            Requires.NotNull(typeToBuild, nameof(typeToBuild));

            var helper = new ReflectionHelper(ParameterType);
            return new LocalDependencyResolverPolicy(helper.IsOpenGeneric ?
                helper.GetClosedParameterType(typeToBuild.GetGenericArguments()) : helper.Type, name);
        }

        private class LocalDependencyResolverPolicy: IDependencyResolverPolicy {
            private readonly Type type;
            private readonly string name;

            internal LocalDependencyResolverPolicy(Type type, string name) {
                this.type = type;
                this.name = name;
            }

            /// <summary>
            /// Example: Foo is registered with this parameter for IBar in a child container and
            /// resolved from a grandchild, so the loop moves up to the child and IBar is resolved
            /// there. Precondition: the original build key must be registered in the resolving
            /// container or one of its ancestors.
            /// </summary>
            public object Resolve(IBuilderContext context) {
                Requires.NotNull(context, nameof(context));

                var keyToResolveFrom = new {
                    Type = context.OriginalBuildKey.Type,
                    Name = context.OriginalBuildKey?.Name
                };

                var resolvingContainer = context.NewBuildUp<IUnityContainer>();

                // The check is local-only for each container so that the walk stops at the first
                // container that holds the registration itself.
                while (!resolvingContainer.IsTypeRegistered(keyToResolveFrom.Type, keyToResolveFrom.Name, true))
                    resolvingContainer = resolvingContainer.Parent;

                return resolvingContainer.Resolve(type, name);
            }
        }
    }
}
