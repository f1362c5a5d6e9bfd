// Stand-in for Microsoft.Practices.Unity (the outside DI library), written for this project:
// the container interface and its registration record.
using System;
using System.Collections.Generic;

namespace Microsoft.Practices.Unity
{
    public interface IUnityContainer : IDisposable
    {
        /// <summary>The container this child was created from; null for a root container.</summary>
        IUnityContainer Parent { get; }

        /// <summary>Registrations of this container and its parents (a child's entry hides its parent's).</summary>
        IEnumerable<ContainerRegistration> Registrations { get; }

        /// <summary>Maps <paramref name="from"/> (null: <paramref name="to"/> itself) to <paramref name="to"/> under <paramref name="name"/>.</summary>
        IUnityContainer RegisterType(Type from, Type to, string name, LifetimeManager lifetimeManager, params InjectionMember[] injectionMembers);

        /// <summary>Registers an existing object; a null lifetime means ContainerControlledLifetimeManager.</summary>
        IUnityContainer RegisterInstance(Type t, string name, object instance, LifetimeManager lifetime);

        object Resolve(Type t, string name, params ResolverOverride[] resolverOverrides);

        /// <summary>Resolves every NAMED registration of <paramref name="t"/>; the default (unnamed) one is left out.</summary>
        IEnumerable<object> ResolveAll(Type t, params ResolverOverride[] resolverOverrides);

        /// <summary>Runs the build chain on an existing object (injects configured properties).</summary>
        object BuildUp(Type t, object existing, string name, params ResolverOverride[] resolverOverrides);

        void Teardown(object o);

        IUnityContainer AddExtension(UnityContainerExtension extension);

        /// <summary>Returns the first added extension of the given type, or null.</summary>
        object Configure(Type configurationInterface);

        IUnityContainer RemoveAllExtensions();

        IUnityContainer CreateChildContainer();
    }

    public class ContainerRegistration
    {
        internal ContainerRegistration(Type registeredType, Type mappedToType, string name, LifetimeManager lifetimeManager)
        {
            RegisteredType = registeredType;
            MappedToType = mappedToType;
            Name = name;
            LifetimeManager = lifetimeManager;
        }

        public Type RegisteredType { get; }

        public Type MappedToType { get; }

        public string Name { get; }

        /// <summary>Null for a transient registration.</summary>
        public LifetimeManager LifetimeManager { get; }
    }

    public class ResolutionFailedException : Exception
    {
        public ResolutionFailedException(Type typeRequested, string nameRequested, Exception innerException)
            : base(string.Format("Resolution of the dependency failed, type = \"{0}\", name = \"{1}\". {2}",
                typeRequested, nameRequested ?? "(none)", innerException.Message), innerException)
        {
        }
    }
}
