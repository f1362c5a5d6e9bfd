/*
 * Extension methods on IUnityContainer for resolving without failure exceptions, building one-off
 * instances, making child containers that hold one extra instance, and registering with a fixed
 * lifetime manager or a factory delegate. Most overloads fill in defaults, such as a null name, a
 * null source type or a null lifetime manager, and forward to one full overload per group, where
 * the container argument is checked. IsTypeRegistered answers from the record kept by
 * UnityRegistryBehaviorExtension, so that extension must be on the container before the
 * registrations it is asked about. ConfigureRequired gets an extension or adds one.
 */
using System;
using Microsoft.Practices.Unity;

namespace ALVATRO.ToolPattern.Unity {

    public static class UnityContainerExtensions {

        /// <summary>
        /// Only ResolutionFailedException is turned into null, and any other exception from the
        /// build still propagates. A null name means the default registration.
        /// </summary>
        public static object TryResolve(this IUnityContainer container, Type type, string name) {
            Requires.NotNull(container, nameof(container));

            try {
                return container.Resolve(type, name);
            }
            catch (ResolutionFailedException) {
                return null;
            }
        }

        public static object TryResolve(this IUnityContainer container, Type type) {
            return TryResolve(container, type, null);
        }

        /// <summary>
        /// When resolution fails, this returns default(T), so for a value type such as int a
        /// failure returns 0 and looks the same as a resolved 0.
        /// </summary>
        public static T TryResolve<T>(this IUnityContainer container, string name) {
            var instance = TryResolve(container, typeof(T), name);

            if (instance == null)
                return default(T);

            return (T) instance;
        }

        public static T TryResolve<T>(this IUnityContainer container) {
            return TryResolve<T>(container, null);
        }

        /// <summary>
        /// A new GUID string is used as the name on each call, so the name matches no registration
        /// made under a chosen name and no lifetime manager kept for such a name is reused.
        /// </summary>
        public static object Build(this IUnityContainer container, Type type) {
            Requires.NotNull(container, nameof(container));

            return container.Resolve(type, Guid.NewGuid().ToString());
        }

        public static T Build<T>(this IUnityContainer container) {
            return (T) Build(container, typeof(T));
        }

        /// <summary>
        /// The parent container is not changed. The instance is visible only through the returned
        /// child, and other lookups fall through to the parent. The caller owns the child
        /// container.
        /// </summary>
        public static IUnityContainer With(this IUnityContainer container, Type type, string name, object instance) {
            Requires.NotNull(container, nameof(container));

            var childContainer = container.CreateChildContainer();
            childContainer.RegisterInstance(type, name, instance);

            return childContainer;
        }

        public static IUnityContainer With(this IUnityContainer container, Type type, object instance) {
            return With(container, type, null, instance);
        }

        /// <summary>
        /// The registration uses the static type T, so passing a derived object as T registers it
        /// under T only.
        /// </summary>
        public static IUnityContainer With<T>(this IUnityContainer container, string name, T instance) {
            return With(container, typeof(T), name, instance);
        }

        public static IUnityContainer With<T>(this IUnityContainer container, T instance) {
            return With(container, typeof(T), instance);
        }

        /// <summary>
        /// ContainerControlledLifetimeManager keeps one instance per registration in the container
        /// that holds it, so child containers that resolve this key share that instance. The
        /// container is returned for chaining.
        /// </summary>
        public static IUnityContainer RegisterSingleton(this IUnityContainer container, Type from, Type to, string name, params InjectionMember[] injectionMembers) {
            Requires.NotNull(container, nameof(container));

            container.RegisterType(from, to, name, new ContainerControlledLifetimeManager(), injectionMembers);
            return container;
        }

        public static IUnityContainer RegisterSingleton(this IUnityContainer container, Type from, Type to, params InjectionMember[] injectionMembers) {
            return RegisterSingleton(container, from, to, null, injectionMembers);
        }

        public static IUnityContainer RegisterSingleton(this IUnityContainer container, Type type, string name, params InjectionMember[] injectionMembers) {
            // A null from type registers the type as a mapping to itself.
            return RegisterSingleton(container, null, type, name, injectionMembers);
        }

        public static IUnityContainer RegisterSingleton(this IUnityContainer container, Type type, params InjectionMember[] injectionMembers) {
            // The cast to string is needed because a bare null would fit both the (from, to)
            // overload and the (type, name) overload, which makes the call ambiguous; the cast
            // picks the named overload.
            return RegisterSingleton(container, type, (string)null, injectionMembers);
        }

        public static IUnityContainer RegisterSingleton(this IUnityContainer container, Type type, string name, Func<object> factory) {
            // The factory is wrapped in an InjectionFactoryBuild member and goes through the same
            // singleton registration as any other injection member.
            return RegisterSingleton(container, type, name, new InjectionFactoryBuild(factory));
        }

        public static IUnityContainer RegisterSingleton(this IUnityContainer container, Type type, Func<object> factory) {
            return RegisterSingleton(container, type, null, factory);
        }

        public static IUnityContainer RegisterSingleton<TFrom, TTo>(this IUnityContainer container, string name, params InjectionMember[] injectionMembers)
        where TTo: TFrom {
            return RegisterSingleton(container, typeof(TFrom), typeof(TTo), name, injectionMembers);
        }

        public static IUnityContainer RegisterSingleton<TFrom, TTo>(this IUnityContainer container, params InjectionMember[] injectionMembers)
        where TTo: TFrom {
            return RegisterSingleton(container, typeof(TFrom), typeof(TTo), injectionMembers);
        }

        public static IUnityContainer RegisterSingleton<T>(this IUnityContainer container, string name, params InjectionMember[] injectionMembers) {
            return RegisterSingleton(container, typeof(T), name, injectionMembers);
        }

        public static IUnityContainer RegisterSingleton<T>(this IUnityContainer container, params InjectionMember[] injectionMembers) {
            return RegisterSingleton(container, typeof(T), injectionMembers);
        }

        public static IUnityContainer RegisterSingleton<T>(this IUnityContainer container, string name, Func<T> factory) {
            // The typed factory is passed through Delegates.Convert<T, object> to fit the
            // Func<object> that InjectionFactoryBuild takes.
            return RegisterSingleton<T>(container, name, new InjectionFactoryBuild(Delegates.Convert<T, object>(factory)));
        }

        public static IUnityContainer RegisterSingleton<T>(this IUnityContainer container, Func<T> factory) {
            return RegisterSingleton<T>(container, null, factory);
        }

        /// <summary>
        /// HierarchicalLifetimeManager keeps one instance per container that resolves the key, so
        /// each child container builds and holds its own instance instead of sharing the parent's.
        /// </summary>
        public static IUnityContainer RegisterHierarchical(this IUnityContainer container, Type from, Type to, string name, params InjectionMember[] injectionMembers) {
            Requires.NotNull(container, nameof(container));

            container.RegisterType(from, to, name, new HierarchicalLifetimeManager(), injectionMembers);
            return container;
        }

        public static IUnityContainer RegisterHierarchical(this IUnityContainer container, Type from, Type to, params InjectionMember[] injectionMembers) {
            return RegisterHierarchical(container, from, to, null, injectionMembers);
        }

        public static IUnityContainer RegisterHierarchical(this IUnityContainer container, Type type, string name, params InjectionMember[] injectionMembers) {
            return RegisterHierarchical(container, null, type, name, injectionMembers);
        }

        public static IUnityContainer RegisterHierarchical(this IUnityContainer container, Type type, params InjectionMember[] injectionMembers) {
            // As in RegisterSingleton, the string cast picks the (type, name) overload over the
            // (from, to) overload.
            return RegisterHierarchical(container, type, (string)null, injectionMembers);
        }

        public static IUnityContainer RegisterHierarchical(this IUnityContainer container, Type type, string name, Func<object> factory) {
            return RegisterHierarchical(container, type, name, new InjectionFactoryBuild(factory));
        }

        public static IUnityContainer RegisterHierarchical(this IUnityContainer container, Type type, Func<object> factory) {
            return RegisterHierarchical(container, type, null, factory);
        }

        public static IUnityContainer RegisterHierarchical<TFrom, TTo>(this IUnityContainer container, string name, params InjectionMember[] injectionMembers)
        where TTo: TFrom {
            return RegisterHierarchical(container, typeof(TFrom), typeof(TTo), name, injectionMembers);
        }

        public static IUnityContainer RegisterHierarchical<TFrom, TTo>(this IUnityContainer container, params InjectionMember[] injectionMembers)
        where TTo: TFrom {
            return RegisterHierarchical(container, typeof(TFrom), typeof(TTo), injectionMembers);
        }

        public static IUnityContainer RegisterHierarchical<T>(this IUnityContainer container, string name, params InjectionMember[] injectionMembers) {
            return RegisterHierarchical(container, typeof(T), name, injectionMembers);
        }

        public static IUnityContainer RegisterHierarchical<T>(this IUnityContainer container, params InjectionMember[] injectionMembers) {
            return RegisterHierarchical(container, typeof(T), injectionMembers);
        }

        public static IUnityContainer RegisterHierarchical<T>(this IUnityContainer container, string name, Func<T> factory) {
            return RegisterHierarchical<T>(container, name, new InjectionFactoryBuild(Delegates.Convert<T, object>(factory)));
        }

        public static IUnityContainer RegisterHierarchical<T>(this IUnityContainer container, Func<T> factory) {
            return RegisterHierarchical<T>(container, null, factory);
        }

        /// <summary>
        /// A null lifetime manager is allowed, and every overload below that has no lifetime
        /// parameter passes null.
        /// </summary>
        public static IUnityContainer RegisterType(this IUnityContainer container, Type type, string name, Func<object> factory, LifetimeManager lifetimeManager) {
            Requires.NotNull(container, nameof(container));

            container.RegisterType(type, name, lifetimeManager, new InjectionFactoryBuild(factory));
            return container;
        }

        public static IUnityContainer RegisterType(this IUnityContainer container, Type type, string name, Func<object> factory) {
            return RegisterType(container, type, name, factory, null);
        }

        public static IUnityContainer RegisterType(this IUnityContainer container, Type type, Func<object> factory, LifetimeManager lifetimeManager) {
            return RegisterType(container, type, null, factory, lifetimeManager);
        }

        public static IUnityContainer RegisterType(this IUnityContainer container, Type type, Func<object> factory) {
            return RegisterType(container, type, null, factory);
        }

        public static IUnityContainer RegisterType<T>(this IUnityContainer container, string name, Func<T> factory, LifetimeManager lifetimeManager) {
            // The generic overloads register under typeof(T) and pass the factory through
            // Delegates.Convert so that one Func<object> path handles every form.
            return RegisterType(container, typeof(T), name, Delegates.Convert<T, object>(factory), lifetimeManager);
        }

        public static IUnityContainer RegisterType<T>(this IUnityContainer container, string name, Func<T> factory) {
            return RegisterType<T>(container, name, factory, null);
        }

        public static IUnityContainer RegisterType<T>(this IUnityContainer container, Func<T> factory, LifetimeManager lifetimeManager) {
            return RegisterType<T>(container, null, factory, lifetimeManager);
        }

        public static IUnityContainer RegisterType<T>(this IUnityContainer container, Func<T> factory) {
            return RegisterType<T>(container, factory, null);
        }

        /// <summary>
        /// This registers a mapping with an InjectionRemappingBuild member and no lifetime manager;
        /// the overloads without a name pass null, which is the default registration.
        /// </summary>
        public static IUnityContainer RegisterRemapping(this IUnityContainer container, Type from, Type to, string name) {
            Requires.NotNull(container, nameof(container));

            container.RegisterType(from, to, name, new InjectionRemappingBuild());
            return container;
        }

        public static IUnityContainer RegisterRemapping(this IUnityContainer container, Type from, Type to) {
            return RegisterRemapping(container, from, to, null);
        }

        public static IUnityContainer RegisterRemapping<TFrom, TTo>(this IUnityContainer container, string name)
        where TTo: TFrom {
            return RegisterRemapping(container, typeof(TFrom), typeof(TTo), name);
        }

        public static IUnityContainer RegisterRemapping<TFrom, TTo>(this IUnityContainer container)
        where TTo: TFrom {
            return RegisterRemapping(container, typeof(TFrom), typeof(TTo));
        }

        /// <summary>
        /// Example: if IFoo is registered only in a parent, then
        /// child.IsTypeRegistered(typeof(IFoo), null, true) is false, and with localOnly false the
        /// recursive call on the parent returns true. Each container checked must have the
        /// extension, and only registrations made after the extension was added are seen.
        /// </summary>
        public static bool IsTypeRegistered(this IUnityContainer container, Type type, string name, bool localOnly) {
            Requires.NotNull(container, nameof(container));

            var extension = container.Configure<UnityRegistryBehaviorExtension>();

            if (extension == null)
                throw ExceptionBuilder.NotSupported();

            return extension.IsTypeRegistered(type, name) || (!localOnly && container.Parent != null && container.Parent.IsTypeRegistered(type, name, false));
        }

        public static bool IsTypeRegistered(this IUnityContainer container, Type type, string name) {
            // When localOnly is left out, the search includes the ancestor containers.
            return container.IsTypeRegistered(type, name, false);
        }

        public static bool IsTypeRegistered(this IUnityContainer container, Type type, bool localOnly) {
            // When the name is left out, it is null, which asks about the default registration
            // only and not about named ones.
            return container.IsTypeRegistered(type, null, localOnly);
        }

        public static bool IsTypeRegistered(this IUnityContainer container, Type type) {
            return container.IsTypeRegistered(type, null);
        }

        public static bool IsTypeRegistered<T>(this IUnityContainer container, string name, bool localOnly) {
            return container.IsTypeRegistered(typeof(T), name, localOnly);
        }

        public static bool IsTypeRegistered<T>(this IUnityContainer container, string name) {
            return container.IsTypeRegistered(typeof(T), name);
        }

        public static bool IsTypeRegistered<T>(this IUnityContainer container, bool localOnly) {
            return container.IsTypeRegistered(typeof(T), localOnly);
        }

        public static bool IsTypeRegistered<T>(this IUnityContainer container) {
            return container.IsTypeRegistered(typeof(T));
        }

        /// <summary>
        /// This returns an extension already on the container or adds a new one. A newly added
        /// extension only sees events that happen after it is added, so a registry extension added
        /// late misses earlier registrations.
        /// </summary>
        public static TExtension ConfigureRequired<TExtension>(this IUnityContainer container)
        where TExtension: UnityContainerExtension, new() {
            Requires.NotNull(container, nameof(container));

            var extension = container.Configure<TExtension>();

            if (extension == null) {
                extension = new TExtension();
                container.AddExtension(extension);
            }

            return extension;
        }
    }
}
