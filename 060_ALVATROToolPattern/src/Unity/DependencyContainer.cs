/*
 * Wraps a Unity container behind both IUnityContainer and the Common Service Locator. Every
 * registration, resolution and teardown call is forwarded to the inner container, and the wrapper
 * returns itself for chaining. The root container adds extra extensions, including the
 * dispatcher-aware build extension. Child containers wrap Unity child containers and keep a link
 * to their wrapping parent. Each instance registers itself as IUnityContainer, IServiceLocator and
 * IServiceProvider, so built objects can ask for the container that built them.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using CommonServiceLocator;
using Microsoft.Practices.Unity;

namespace ALVATRO.ToolPattern.Unity
{
	public class DependencyContainer
		: ServiceLocatorImplBase, IUnityContainer, IDisposable
	{
		private readonly DependencyContainer parent;
		private readonly IUnityContainer container;

		public IUnityContainer Parent
		{
			get
			{
				return parent;
			}
		}

		public IEnumerable<ContainerRegistration> Registrations
		{
			get
			{
				return container.Registrations;
			}
		}

		private DependencyContainer(DependencyContainer parent)
		{
			this.parent = parent;
			// A child wraps a Unity child container of the parent's inner container, so lookups
			// can fall back to the parent's registrations while new registrations stay local.
			this.container = parent == null ? new UnityContainer() : parent.container.CreateChildContainer();
			this.AddExtension(new UnityRegistryBehaviorExtension());
			// These registrations go through the wrapper, so resolving any of these three types
			// returns this wrapper and not the inner container.
			this.RegisterInstance<IUnityContainer>(this, new ContainerLifetimeManager());
			this.RegisterInstance<IServiceLocator>(this, new ContainerLifetimeManager());
			this.RegisterInstance<IServiceProvider>(this, new ContainerLifetimeManager());
		}

		/// <summary>
		/// Only the public root constructor adds these two extensions; children built through the
		/// private constructor get just the registry extension.
		/// </summary>
		public DependencyContainer()
			: this(null)
		{
			this.AddExtension(new DispatcherContextExtension());
			this.AddExtension(new ResourceInjectionExtension());
		}

		protected override IEnumerable<object> DoGetAllInstances(Type serviceType)
		{
			return container.ResolveAll(serviceType);
		}

		protected override object DoGetInstance(Type serviceType, string key)
		{
			// Serves the service locator's GetInstance; a null key resolves the default, unnamed
			// registration.
			return container.Resolve(serviceType, key);
		}

		public IUnityContainer AddExtension(UnityContainerExtension @extension)
		{
			container.AddExtension(@extension);
			// Returns the wrapper rather than the inner container, so fluent chains keep calling
			// through this class.
			return this;
		}

		public object BuildUp(Type t, object existing, string name, params ResolverOverride[] resolverOverrides)
		{
			return container.BuildUp(t, existing, name, resolverOverrides);
		}

		public object Configure(Type configurationInterface)
		{
			return container.Configure(configurationInterface);
		}

		public IUnityContainer CreateChildContainer()
		{
			// Passes this wrapper as parent, so the child's Parent reports it and the child's
			// inner container is created from this one's.
			return new DependencyContainer(this);
		}

		public void Dispose()
		{
			this.Dispose(true);
		}

		/// <summary>
		/// Only the inner container is released, and only when disposing is true; with false
		/// nothing happens.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if(disposing)
			{
				container.Dispose();
			}
		}

		public IUnityContainer RegisterInstance(Type t, string name, object instance, LifetimeManager lifetime)
		{
			container.RegisterInstance(t, name, instance, lifetime);
			return this;
		}

		public IUnityContainer RegisterType(Type from, Type to, string name, LifetimeManager lifetimeManager, params InjectionMember[] injectionMembers)
		{
			container.RegisterType(from, to, name, lifetimeManager, injectionMembers);
			return this;
		}

		public IUnityContainer RemoveAllExtensions()
		{
			container.RemoveAllExtensions();
			return this;
		}

		public void Teardown(object o)
		{
			container.Teardown(o);
		}

		public object Resolve(Type t, string name, params ResolverOverride[] resolverOverrides)
		{
			return container.Resolve(t, name, resolverOverrides);
		}

		public IEnumerable<object> ResolveAll(Type t, params ResolverOverride[] resolverOverrides)
		{
			return container.ResolveAll(t, resolverOverrides);
		}
	}
}
