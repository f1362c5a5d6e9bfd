/*
 * Creates locators that wrap an existing IServiceLocator and add fixed instances as Unity
 * DependencyOverrides. Each lookup gets the IUnityContainer from the wrapped locator and resolves
 * through it with the collected overrides. An override is also added that maps IServiceLocator to
 * the wrapper itself, so objects built this way that take an IServiceLocator receive the wrapper
 * and its overrides.
 */
using System;
using System.Collections.Generic;
using CommonServiceLocator;
using Microsoft.Practices.Unity;

namespace ALVATRO.ToolPattern.Unity {

    public static class ServiceLocatorExtensions {

        public static IServiceLocator With(this IServiceLocator locator, Type serviceType, object instance) {
            return new OverriddenServiceLocator(locator, serviceType, instance);
        }

        /// <summary>
        /// The override is keyed by the static type TService and not by the runtime type of the
        /// instance.
        /// </summary>
        public static IServiceLocator With<TService>(this IServiceLocator locator, TService instance) {
            return new OverriddenServiceLocator(locator, typeof(TService), instance);
        }

        private class OverriddenServiceLocator: ServiceLocatorImplBase {
            private readonly IServiceLocator serviceLocator;
            /// <summary>
            /// This list holds the overrides of any wrapped OverriddenServiceLocator first,
            /// followed by this wrapper's own override.
            /// </summary>
            private List<DependencyOverride> dependencyOverrides = new List<DependencyOverride>();

            public List<DependencyOverride> DependencyOverrides => dependencyOverrides;

            public OverriddenServiceLocator(IServiceLocator serviceLocator, Type instanceType, object instance) {
                Requires.NotNull(serviceLocator, nameof(serviceLocator));
                Requires.NotNull(instanceType, nameof(instanceType));
                // A null instance is not allowed, so With cannot be used to override a dependency
                // with null.
                Requires.NotNull(instance, nameof(instance));

                this.serviceLocator = serviceLocator;

                // Chaining copies the overrides instead of relying on the inner wrapper; for
                // example, locator.With<IFoo>(a).With<IBar>(b) holds [IFoo→a, IBar→b].
                var overridden = serviceLocator as OverriddenServiceLocator;
                if (overridden != null)
                    dependencyOverrides.AddRange(overridden.DependencyOverrides);

                dependencyOverrides.Add(new DependencyOverride(instanceType, instance));
            }

            protected override IEnumerable<object> DoGetAllInstances(Type serviceType) {
                // A new list is built for each call so that the self-override is never stored in
                // the shared field.
                var dependencyOverrides = new List<DependencyOverride>();
                dependencyOverrides.AddRange(this.dependencyOverrides);
                dependencyOverrides.Add(new DependencyOverride(typeof(IServiceLocator), this));

                return serviceLocator.GetInstance<IUnityContainer>().ResolveAll(serviceType, dependencyOverrides.ToArray());
            }

            protected override object DoGetInstance(Type serviceType, string key) {
                var dependencyOverrides = new List<DependencyOverride>();
                dependencyOverrides.AddRange(this.dependencyOverrides);
                dependencyOverrides.Add(new DependencyOverride(typeof(IServiceLocator), this));

                return serviceLocator.GetInstance<IUnityContainer>().Resolve(serviceType, key, dependencyOverrides.ToArray());
            }
        }
    }
}
