namespace ALVATRO.ToolPattern.WorkItems
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using ALVATRO.ToolPattern.Configuration;
    using ALVATRO.ToolPattern.Unity;
    using CommonServiceLocator;
    using Microsoft.Practices.Unity;

    /// <summary>
    /// A unit of work with its own child container: configured once when created, it runs the
    /// <see cref="IWorkItemController"/>s registered in that container and resolves the objects
    /// its controllers and screens use.
    /// </summary>
    public class WorkItem : ServiceLocatorImplBase, IDisposable
    {
        private readonly IUnityContainer container;
        private readonly string baseDirectory;
        private IList<IWorkItemController> controllers;
        private bool disposed;

        private WorkItem(IUnityContainer container, string baseDirectory)
        {
            this.container = container;
            this.baseDirectory = baseDirectory;
        }

        /// <summary>
        /// Gets the work item's own container, a child of the container it was created under.
        /// </summary>
        public IUnityContainer Container
        {
            get { return container; }
        }

        /// <summary>
        /// Gets the directory that relative paths of the work item (its configuration file) are
        /// taken from.
        /// </summary>
        public string BaseDirectory
        {
            get { return baseDirectory; }
        }

        /// <summary>
        /// Creates a root work item: a child container of <paramref name="parentContainer"/> in
        /// which the work item, and the container itself, are registered; then every
        /// <see cref="IConfigure{WorkItem}"/> registered in the containers and finally
        /// <paramref name="configurator"/> configure it.
        /// </summary>
        public static WorkItem CreateRoot(IUnityContainer parentContainer, string baseDirectory, IWorkItemConfigurator configurator)
        {
            Requires.NotNull(parentContainer, "parentContainer");
            Requires.NotNullOrEmpty(baseDirectory, "baseDirectory");
            Requires.NotNull(configurator, "configurator");

            IUnityContainer child = parentContainer.CreateChildContainer();
            WorkItem workItem = new WorkItem(child, baseDirectory);

            child.RegisterInstance<IUnityContainer>(child, new ContainerLifetimeManager());
            child.RegisterInstance<IServiceLocator>(workItem, new ContainerLifetimeManager());
            child.RegisterInstance<WorkItem>(workItem, new ContainerLifetimeManager());

            foreach (IConfigure<WorkItem> configure in ContainerRegistrations.ResolveEvery<IConfigure<WorkItem>>(child))
            {
                configure.Configure(workItem);
            }

            configurator.Configure(workItem);

            return workItem;
        }

        /// <summary>
        /// Executes the controllers registered in the work item's container, the unnamed one first,
        /// then the named ones in order of registration.
        /// </summary>
        public void Run()
        {
            CheckDisposed();

            controllers = ContainerRegistrations.ResolveEvery<IWorkItemController>(container);
            foreach (IWorkItemController controller in controllers)
            {
                controller.Execute();
            }
        }

        /// <summary>
        /// Returns whether every controller the work item ran agrees to be disposed.
        /// </summary>
        public bool CanDispose()
        {
            return controllers == null || controllers.All(c => c.CanDispose());
        }

        /// <summary>
        /// Resolves <typeparamref name="TService"/> from the work item's container.
        /// </summary>
        public TService GetService<TService>()
        {
            return GetInstance<TService>();
        }

        /// <summary>
        /// Returns a locator over the work item's container that gives <paramref name="instance"/>
        /// for dependencies of type <paramref name="type"/>.
        /// </summary>
        public IServiceLocator With(Type type, object instance)
        {
            return ServiceLocatorExtensions.With(this, type, instance);
        }

        /// <summary>
        /// Returns a locator over the work item's container that gives <paramref name="instance"/>
        /// for dependencies of type <typeparamref name="TService"/>.
        /// </summary>
        public IServiceLocator With<TService>(TService instance)
        {
            return ServiceLocatorExtensions.With<TService>(this, instance);
        }

        protected override object DoGetInstance(Type serviceType, string key)
        {
            CheckDisposed();
            return container.Resolve(serviceType, key);
        }

        protected override IEnumerable<object> DoGetAllInstances(Type serviceType)
        {
            CheckDisposed();
            return container.ResolveAll(serviceType);
        }

        /// <summary>
        /// Disposes the controllers the work item ran, then its container.
        /// </summary>
        public void Dispose()
        {
            if (disposed)
            {
                return;
            }

            disposed = true;
            if (controllers != null)
            {
                foreach (IWorkItemController controller in controllers)
                {
                    controller.Dispose();
                }

                controllers = null;
            }

            container.Dispose();
            GC.SuppressFinalize(this);
        }

        private void CheckDisposed()
        {
            if (disposed)
            {
                throw ExceptionBuilder.ObjectDisposed(this);
            }
        }
    }
}
