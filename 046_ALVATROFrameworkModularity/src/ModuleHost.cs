/*
 * Runs one module through its lifecycle. InitializeModule checks dependencies, builds a child
 * Unity container from the parent, registers the container, this host and a new ModuleContext in
 * it, and turns Active; the module instance is created only when Module is first read, after its
 * assemblies are registered with an AssemblyResolver. DisposeModule refuses while a dependent is
 * Active, tears down context, container and resolver, and returns the host to Uninitialized or
 * Error so it can be started again. Every status change raises PropertyChanged for Status and
 * StatusChanged with the old and new values.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using Microsoft.Practices.Unity;
using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.Collections;
using ALVATRO.ToolPattern.ComponentModel;
using ALVATRO.ToolPattern.Logging;
using ALVATRO.ToolPattern.Modularity;
using ALVATRO.ToolPattern.Unity;

namespace ALVATRO.Framework.Modularity
{
    /// <summary>
    /// Hosts one module and owns its child container, assembly resolver and context. Status goes
    /// Uninitialized, Initializing, Active, Disposing, Disposed, then back to Uninitialized or Error.
    /// </summary>
    [DebuggerDisplay("{ModuleManifest.Id}")]
    public class ModuleHost : DisposableBase, IModuleHost, INotifyPropertyChanged
    {
        private ModuleManifest moduleManifest;
        /// <summary>
        /// Child of parentContainer: InitializeModule creates it and DoDisposeModule releases it
        /// and sets it to null, so it is null outside that window.
        /// </summary>
        private IUnityContainer container;
        private IUnityContainer parentContainer;
        private ModuleContext moduleContext;
        private ModuleStatus moduleStatus;
        /// <summary>
        /// Created on the first read of Module, and released by DoDisposeModule or Dispose.
        /// </summary>
        private AssemblyResolver resolver;
        /// <summary>
        /// Backing field for the lazily loaded module; it is cleared on unload so the next read
        /// builds a new instance.
        /// </summary>
        private IModule module;
        private ModuleErrorInfo errorInfo;
        /// <summary>
        /// Raised by each ChangeStatus call, after PropertyChanged for Status, even when the new
        /// status equals the old one.
        /// </summary>
        public event EventHandler<ModuleStatusChangedEventArgs> StatusChanged;

        public event PropertyChangedEventHandler PropertyChanged;

        public ModuleContext ModuleContext
        {
            get
            {
                return moduleContext;
            }
            private set
            {
                moduleContext = value;
                OnPropertyChanged("ModuleContext");
            }
        }

        public IModule Module
        {
            get
            {
                // Loading builds the module through the child container, so Module must be read
                // only after InitializeModule has created it and before DisposeModule clears it.
                if (this.module == null)
                {
                    // Assigning through the setter raises PropertyChanged for Module on the first
                    // load.
                    this.Module = LoadModule();
                }
                return this.module;
            }
            private set
            {
                this.module = value;
                this.OnPropertyChanged("Module");
            }
        }

        public IModuleManifest ModuleManifest
        {
            get
            {
                return this.moduleManifest;
            }
            private set
            {
                // The as cast stores null for any IModuleManifest that is not a ModuleManifest;
                // the constructor, the only caller, always passes a ModuleManifest.
                this.moduleManifest = value as ModuleManifest;
                this.OnPropertyChanged("ModuleManifest");
            }
        }
        public ModuleStatus Status
        {
            get
            {
                return this.moduleStatus;
            }
            private set
            {
                moduleStatus = value;
                this.OnPropertyChanged("Status");
            }
        }

        public ModuleErrorInfo ErrorInfo
        {
            get
            {
                return errorInfo;
            }
            private set
            {
                errorInfo = value;
                this.OnPropertyChanged("ErrorInfo");
            }
        }

        /// <summary>
        /// A set, so adding the same dependent twice keeps one entry; the dependencies list keeps
        /// duplicates, and CheckDependencies checks each one.
        /// </summary>
        private HashSet<ModuleHost> dependents = new HashSet<ModuleHost>();
        private List<ModuleHost> dependencies = new List<ModuleHost>();

        /// <summary>
        /// Both graphs are exposed through ToReadOnlyCollection; changes go through the internal
        /// Add and Remove methods.
        /// </summary>
        public ICollection<ModuleHost> Dependents => dependents.ToReadOnlyCollection();
        public ICollection<ModuleHost> Dependencies => dependencies.ToReadOnlyCollection();

        /// <summary>
        /// Only Active counts as active. Initializing and Disposing do not.
        /// </summary>
        public bool IsActive => Status == ModuleStatus.Active;


        public ModuleHost(ModuleManifest moduleManifest, IUnityContainer parentContainer)
        {
            Requires.NotNull(moduleManifest, "moduleManifest");
            Requires.NotNull(parentContainer, "parentContainer");

            this.parentContainer = parentContainer;
            this.ModuleManifest = moduleManifest;
            // Runs before any handler can be subscribed, so the Uninitialized change raises its
            // events with no listeners.
            Initialize();
        }

        /// <summary>
        /// These internal methods let code in this assembly wire the dependency graph that
        /// CheckDependencies and CheckDependents read.
        /// </summary>
        internal void AddDependent(ModuleHost dependent)
        {
            dependents.Add(dependent);
        }
        internal void RemoveDependent(ModuleHost dependant)
        {
            dependents.Remove(dependant);
        }
        internal void AddDependency(ModuleHost dependency)
        {
            dependencies.Add(dependency);
        }
        internal void RemoveDependency(ModuleHost dependency)
        {
            dependencies.Remove(dependency);
        }

        /// <summary>
        /// After an unload, a host with a recorded error goes back to Error with the same code and
        /// exception, not to Uninitialized.
        /// </summary>
        private void PrepareReInit()
        {
            if (ErrorInfo != null)
            {
                ChangeToErrorState(ErrorInfo.ErrorCode, ErrorInfo.Exception);
                return;
            }
            else
            {
                ChangeStatus(ModuleStatus.Uninitialized);
            }
        }

        /// <summary>
        /// Clears any earlier error, so a new host always starts Uninitialized.
        /// </summary>
        private void Initialize()
        {
            ErrorInfo = null;
            ChangeStatus(ModuleStatus.Uninitialized);
        }

        /// <summary>
        /// Needs a live host, every dependency Active and status Uninitialized. A failed check throws
        /// InvalidOperationException before any status change.
        /// </summary>
        public void InitializeModule()
        {
            CheckDisposed();
            CheckDependencies();

            if (Status != ModuleStatus.Uninitialized)
            {
                throw ExceptionBuilder.InvalidOperation(Messages.InvalidModuleStatus, Status);
            }

            ChangeStatus(ModuleStatus.Initializing);

            // A new child container for each initialization keeps the module's registrations apart
            // from the parent and from earlier runs.
            container = parentContainer.CreateChildContainer();
            // Registering the child container and this host inside the child lets anything built
            // there, including the module, receive them.
            container.RegisterInstance<IUnityContainer>(container, new ContainerLifetimeManager());
            container.RegisterInstance<IModuleHost>(this, new ContainerLifetimeManager());


            ModuleContext = CreateContext();

            // Uses the field just set by the ModuleContext setter. The context is registered
            // before its Initialize runs, so anything resolved during that call can receive it.
            container.RegisterInstance<ModuleContext>(moduleContext, new ContainerLifetimeManager());

            // No exception is caught here: if CreateContext or Initialize throws, the status stays
            // Initializing, and a later InitializeModule call is refused because the status is no
            // longer Uninitialized.
            moduleContext.Initialize();

            ChangeStatus(ModuleStatus.Active);
        }

        protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            Event.Raise(PropertyChanged, this, e);
        }

        protected void OnPropertyChanged(string propertyName, params string[] dependantProperties)
        {
            PropertyChange.RaiseChange(OnPropertyChanged, propertyName, dependantProperties);
        }

        /// <summary>
        /// Example: an Active host entering Disposing sets Status, which raises PropertyChanged for
        /// Status, then raises StatusChanged with old Active and new Disposing. The callers here
        /// ignore the returned args.
        /// </summary>
        private ModuleStatusChangedEventArgs ChangeStatus(ModuleStatus newState)
        {
            ModuleStatus oldState = this.Status;
            this.Status = newState;

            ModuleStatusChangedEventArgs args = new ModuleStatusChangedEventArgs(oldState, newState);
            OnStatusChange(args);

            return args;
        }

        /// <summary>
        /// Status becomes Error before ErrorInfo is replaced, so StatusChanged handlers still see
        /// the previous ErrorInfo, which is null on a first error. When PrepareReInit calls this,
        /// the same code and exception are written again. The log entry names the module, or uses
        /// an empty name if no manifest is set.
        /// </summary>
        internal void ChangeToErrorState(ModuleError errorCode, Exception ex)
        {

            ChangeStatus(ModuleStatus.Error);
            ErrorInfo = new ModuleErrorInfo(errorCode, ex);
            string moduleName = string.Empty;
            if (this.ModuleManifest != null)
            {
                moduleName = this.ModuleManifest.Name;
            }
            Logger.Error(LogConstants.LogSource, 6, string.Format("Module \"{0}\" is in error state, ModuleError = {1}", moduleName, errorCode), string.Empty, ex);
        }

        private void OnStatusChange(ModuleStatusChangedEventArgs args)
        {
            // Copying the delegate to a local keeps the null check and the call on the same
            // handler list.
            var handler = this.StatusChanged;
            if (handler != null)
            {
                handler(this, args);
            }
        }

        /// <summary>
        /// Example: BaseDirectory "Modules" and assembly file "A.dll" register "Modules\A.dll" on
        /// Windows. A rooted file name is registered as given, because Path.Combine then drops
        /// BaseDirectory.
        /// </summary>
        private void RegisterAssemblies()
        {
            resolver = new AssemblyResolver();
            resolver.Initialize();

            foreach (var assemblyName in moduleManifest.Assemblies)
            {
                resolver.Register(Path.Combine(moduleManifest.BaseDirectory, assemblyName));
            }
        }
        private IModule LoadModule()
        {
            CheckDisposed();

            RegisterAssemblies();

            string moduleType = moduleManifest.ModuleType;
            // The TypeName converter turns the manifest string into a Type, and the result is cast
            // directly to Type.
            var type = (Type)ALVATRO.ToolPattern.Configuration.Converters.TypeName.ConvertFrom(moduleType);
            return InstantiateModule(type);
        }
        private IModule InstantiateModule(Type moduleType)
        {
            // Rejects a type that does not implement IModule before anything is built.
            Requires.Assignable(moduleType, typeof(IModule), "moduleType");

            // Building through the child container lets the module's dependencies come from it,
            // including the registered host, context and container.
            return (IModule)container.Build(moduleType);
        }
        private ModuleContext CreateContext()
        {
            return new ModuleContext(this, container);
        }

        private void CheckDependencies()
        {
            // A host may start only when every dependency is Active.
            foreach (var dHost in dependencies)
            {
                if (dHost.Status != ModuleStatus.Active)
                {
                    // Fails on the first dependency that is not Active and names its manifest Id.
                    throw ExceptionBuilder.InvalidOperation(Messages.DependencyNotRunning, dHost.ModuleManifest.Id);
                }
            }
        }
        private void CheckDependents()
        {
            // Unloading is refused while any dependent is Active.
            foreach (var dep in dependents)
            {
                if (dep.Status == ModuleStatus.Active)
                {
                    throw ExceptionBuilder.InvalidOperation(Messages.DependentModuleRunning, dep.ModuleManifest.Id);
                }
            }
        }

        /// <summary>
        /// Turns the exception from CheckDependents into true when at least one dependent is
        /// Active.
        /// </summary>
        public bool AreDependentsRunning()
        {
            bool running = false;
            try
            {
                CheckDependents();
            }
            catch (InvalidOperationException)
            {
                running = true;
            }
            return running;
        }

        /// <summary>
        /// The context is disposed while the container still exists. Disposed is raised before the
        /// container and resolver are released.
        /// </summary>
        private void DoDisposeModule()
        {
            if (Status != ModuleStatus.Disposing)
            {
                throw ExceptionBuilder.InvalidOperation(Messages.InvalidModuleStatus, Status);
            }

            // The context is null if the host was never initialized, so unloading such a host
            // still gets through this step.
            if (moduleContext != null)
            {
                moduleContext.Dispose();
            }
            ChangeStatus(ModuleStatus.Disposed);

            if (container != null)
            {
                container.Dispose();
            }

            if (resolver != null)
            {
                resolver.Dispose();
            }

            // Clearing the fields without the property setters raises no PropertyChanged for
            // ModuleContext or Module; the next InitializeModule and the next read of Module build
            // new ones.
            resolver = null;
            moduleContext = null;
            container = null;
            module = null;
        }

        /// <summary>
        /// Refused while a dependent is Active. Afterwards the host is Uninitialized, or back in Error
        /// if it had one, and InitializeModule can run again.
        /// </summary>
        public void DisposeModule()
        {
            // The current status is not checked, so an Uninitialized or Error host also passes
            // through Disposing and Disposed before PrepareReInit.
            CheckDisposed();
            CheckDependents();

            ChangeStatus(ModuleStatus.Disposing);
            DoDisposeModule();

            PrepareReInit();
        }

        /// <summary>
        /// True when there is no context, as before InitializeModule or after an unload; otherwise
        /// the context decides.
        /// </summary>
        public bool CanDisposeModule()
        {
            bool canDispose = true;
            if (moduleContext != null)
            {
                canDispose = moduleContext.CanDispose();
            }

            return canDispose;
        }

        /// <summary>
        /// Releases only the resolver; the container and context are released through
        /// DisposeModule.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && resolver != null)
            {
                resolver.Dispose();
                resolver = null;
            }
        }
    }
}
