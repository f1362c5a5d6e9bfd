namespace ALVATRO.ToolPattern.Modularity
{
    using System;
    using ALVATRO.ToolPattern.ComponentModel;
    using ALVATRO.ToolPattern.Configuration;
    using ALVATRO.ToolPattern.WorkItems;
    using Microsoft.Practices.Unity;

    /// <summary>
    /// Base of the modules: built by the module host with its <see cref="ModuleContext"/>, it serves
    /// the services of the module's own container. When initialized, every
    /// <see cref="IConfigure{ModuleBase}"/> registered in the containers configures it.
    /// </summary>
    public abstract class ModuleBase : ComponentBase, IModule, IServiceProvider
    {
        protected ModuleBase(ModuleContext context)
        {
            Requires.NotNull(context, "context");

            Context = context;
        }

        /// <summary>
        /// Gets the module's host and container.
        /// </summary>
        protected ModuleContext Context { get; private set; }

        /// <summary>
        /// Resolves <paramref name="serviceType"/> from the module's container.
        /// </summary>
        public object GetService(Type serviceType)
        {
            Requires.NotNull(serviceType, "serviceType");

            return Context.Container.Resolve(serviceType, null);
        }

        /// <summary>
        /// Resolves <typeparamref name="TService"/> from the module's container.
        /// </summary>
        public TService GetService<TService>()
        {
            return (TService)GetService(typeof(TService));
        }

        /// <summary>
        /// Returns whether the module can be disposed.
        /// </summary>
        public virtual bool CanDispose()
        {
            return true;
        }

        protected override void InitializeComponent()
        {
            base.InitializeComponent();

            foreach (IConfigure<ModuleBase> configure in ContainerRegistrations.ResolveEvery<IConfigure<ModuleBase>>(Context.Container))
            {
                configure.Configure(this);
            }
        }
    }
}
