// Stand-in for Microsoft.Practices.Unity (the outside DI library), written for this project:
// the generic and shortened forms of the IUnityContainer methods that the program calls.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Practices.Unity
{
    /// <summary>
    /// The generic and shortened overloads forward to the IUnityContainer methods, passing null for
    /// an omitted from type, name or lifetime manager and casting results to the requested type.
    /// </summary>
    public static class UnityContainerExtensions
    {
        public static IUnityContainer RegisterType<T>(this IUnityContainer container, params InjectionMember[] injectionMembers)
        {
            return container.RegisterType(null, typeof(T), null, null, injectionMembers);
        }

        public static IUnityContainer RegisterType<T>(this IUnityContainer container, string name, params InjectionMember[] injectionMembers)
        {
            return container.RegisterType(null, typeof(T), name, null, injectionMembers);
        }

        public static IUnityContainer RegisterType<T>(this IUnityContainer container, LifetimeManager lifetimeManager, params InjectionMember[] injectionMembers)
        {
            return container.RegisterType(null, typeof(T), null, lifetimeManager, injectionMembers);
        }

        public static IUnityContainer RegisterType<TFrom, TTo>(this IUnityContainer container, params InjectionMember[] injectionMembers) where TTo : TFrom
        {
            return container.RegisterType(typeof(TFrom), typeof(TTo), null, null, injectionMembers);
        }

        public static IUnityContainer RegisterType<TFrom, TTo>(this IUnityContainer container, string name, params InjectionMember[] injectionMembers) where TTo : TFrom
        {
            return container.RegisterType(typeof(TFrom), typeof(TTo), name, null, injectionMembers);
        }

        public static IUnityContainer RegisterType(this IUnityContainer container, Type t, string name, LifetimeManager lifetimeManager, params InjectionMember[] injectionMembers)
        {
            return container.RegisterType(null, t, name, lifetimeManager, injectionMembers);
        }

        public static IUnityContainer RegisterType(this IUnityContainer container, Type from, Type to, string name, params InjectionMember[] injectionMembers)
        {
            return container.RegisterType(from, to, name, null, injectionMembers);
        }

        public static IUnityContainer RegisterInstance<T>(this IUnityContainer container, T instance)
        {
            return container.RegisterInstance(typeof(T), null, instance, null);
        }

        public static IUnityContainer RegisterInstance<T>(this IUnityContainer container, string name, T instance)
        {
            return container.RegisterInstance(typeof(T), name, instance, null);
        }

        public static IUnityContainer RegisterInstance<T>(this IUnityContainer container, T instance, LifetimeManager lifetimeManager)
        {
            return container.RegisterInstance(typeof(T), null, instance, lifetimeManager);
        }

        public static IUnityContainer RegisterInstance(this IUnityContainer container, Type t, object instance)
        {
            return container.RegisterInstance(t, null, instance, null);
        }

        public static IUnityContainer RegisterInstance(this IUnityContainer container, Type t, string name, object instance)
        {
            return container.RegisterInstance(t, name, instance, null);
        }

        public static T Resolve<T>(this IUnityContainer container, params ResolverOverride[] overrides)
        {
            return (T)container.Resolve(typeof(T), null, overrides);
        }

        public static T Resolve<T>(this IUnityContainer container, string name, params ResolverOverride[] overrides)
        {
            return (T)container.Resolve(typeof(T), name, overrides);
        }

        public static IEnumerable<T> ResolveAll<T>(this IUnityContainer container, params ResolverOverride[] resolverOverrides)
        {
            return container.ResolveAll(typeof(T), resolverOverrides).Cast<T>();
        }

        /// <summary>The added extension of type <typeparamref name="TConfigurator"/>, or null.</summary>
        public static TConfigurator Configure<TConfigurator>(this IUnityContainer container) where TConfigurator : class
        {
            return (TConfigurator)container.Configure(typeof(TConfigurator));
        }
    }
}
