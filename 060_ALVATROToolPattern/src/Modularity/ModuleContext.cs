namespace ALVATRO.ToolPattern.Modularity
{
    using System;

    using Microsoft.Practices.Unity;

    /// <summary>
    /// What a module is built with: its host and its own container. The context initializes the
    /// module and disposes it again when the host unloads.
    /// </summary>
    public class ModuleContext : IDisposable
    {
        private IModule module;
        private bool disposed;

        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        /// <param name="moduleHost">The host of the module.</param>
        /// <param name="container">The module's own container.</param>
        public ModuleContext(IModuleHost moduleHost, IUnityContainer container)
        {
            Requires.NotNull(moduleHost, "moduleHost");
            Requires.NotNull(container, "container");

            ModuleHost = moduleHost;
            Container = container;
        }

        public IModuleHost ModuleHost { get; private set; }

        public IUnityContainer Container { get; private set; }

        /// <summary>
        /// Loads the module through the host and runs its <see cref="IModule.Initialize"/>.
        /// </summary>
        public void Initialize()
        {
            CheckDisposed();

            if (module != null)
            {
                throw ExceptionBuilder.InvalidOperation(Messages.ModuleContextInitialized);
            }

            module = ModuleHost.Module;
            module.Initialize();
        }

        /// <summary>
        /// Returns whether the module agrees to be disposed; <c>true</c> when no module was
        /// initialized through this context.
        /// </summary>
        public bool CanDispose()
        {
            return module == null || module.CanDispose();
        }

        /// <summary>
        /// Disposes the module initialized through this context. The container belongs to the
        /// host and is not disposed here.
        /// </summary>
        public void Dispose()
        {
            if (disposed)
            {
                return;
            }

            disposed = true;
            if (module != null)
            {
                IModule current = module;
                module = null;
                current.Dispose();
            }

            GC.SuppressFinalize(this);
        }

        private void CheckDisposed()
        {
            if (disposed)
            {
                throw new ObjectDisposedException(GetType().Name);
            }
        }
    }
}
