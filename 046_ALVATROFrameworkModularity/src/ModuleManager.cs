/*
 * Starts and stops the modules held by ModuleCatalog, ordering the work by each host's
 * Dependencies and Dependents links. Calls for a single module build a stack by depth-first
 * recursion. Popping that stack starts dependencies before the hosts that need them, and stops
 * dependents before the hosts they use. Whole-catalog runs go through RunTask, which starts each
 * pending host on a queued worker once its dependencies are active, and through StopTask, which
 * releases dependents ahead of their dependencies. Failures in module code are logged and put that
 * host into the error state instead of reaching the caller, and the Begin/End pairs move the
 * whole-catalog work off the caller's thread.
 */
using ALVATRO.ToolPattern.Modularity;

namespace ALVATRO.Framework.Modularity
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Threading;
    using ALVATRO.Framework.Modularity.Exceptions;
    using ALVATRO.ToolPattern;
    using ALVATRO.ToolPattern.ComponentModel;
    using ALVATRO.ToolPattern.Logging;
    using ALVATRO.ToolPattern.Modularity.Configuration;
    using ALVATRO.ToolPattern.Threading;
    using Microsoft.Practices.Unity;

    /// <summary>
    /// Manages the catalog of registered modules
    /// </summary>
    public class ModuleManager : IModuleManager
    {
        /// <summary>
        /// Event id passed to Logger.Error for every failure logged here; it is the same value
        /// ModuleCatalog uses.
        /// </summary>
        private const uint ModularityErrorEvent = 6;

        private readonly ModuleCatalog catalog;

        private IUnityContainer container;

        /// <summary>
        /// Gets the catalog implementation.
        /// </summary>
        /// <value>Catalog implementation.</value>
        public IModuleCatalog Catalog
        {
            get { return this.catalog; }
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="ModuleManager"/> class.
        /// </summary>
        /// <param name="catalog">The catalog.</param>
        /// <param name="container">The container.</param>
        public ModuleManager(ModuleCatalog catalog, IUnityContainer container)
        {
            Requires.NotNull(catalog, "catalog");
            Requires.NotNull(container, "container");

            this.catalog = catalog;
            this.container = container;
        }

        /// <summary>
        /// Pushes the host and then, recursively, every host that depends on it, so popping yields
        /// the dependents pushed for a host before that host. A host reached through two paths is
        /// pushed twice.
        /// </summary>
        private static void GetDependents(Stack<ModuleHost> stack, ModuleHost moduleHost)
        {
            stack.Push(moduleHost);

            foreach (ModuleHost item in moduleHost.Dependents)
            {
                GetDependents(stack, item);
            }
        }

        /// <summary>
        /// Mirror of GetDependents over Dependencies: popping returns a host's dependencies before
        /// the host, which is the order Run(string) initializes them in.
        /// </summary>
        private static void GetDependencies(Stack<ModuleHost> stack, ModuleHost moduleHost)
        {
            stack.Push(moduleHost);

            foreach (ModuleHost item in moduleHost.Dependencies)
            {
                GetDependencies(stack, item);
            }
        }

        /// <summary>
        /// Collects the host and all its transitive dependents, and asks each one whether it can be
        /// disposed; the module can stop only if every one of them agrees.
        /// </summary>
        private bool CanStop(ModuleHost moduleHost)
        {
            Stack<ModuleHost> stack = new Stack<ModuleHost>();

            GetDependents(stack, moduleHost);

            return this.CanStop(stack);
        }

        /// <summary>
        /// The flag is tested before each pop, so the first refusal ends the walk and the remaining
        /// hosts are never asked. An exception from CanDisposeModule counts as a refusal and also
        /// puts that host into the error state.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", 
            Justification = "Requirement")]
        private bool CanStop(Stack<ModuleHost> dependents)
        {
            bool canStop = true;

            while (dependents.Count != 0)
            {
                if (!canStop)
                {
                    break;
                }

                ModuleHost item = dependents.Pop();

                try
                {
                    canStop = item.CanDisposeModule();
                }
                catch (Exception exception)
                {
                    Logger.Error(LogConstants.LogSource, ModularityErrorEvent, Messages.ErrorInCanDispose, string.Empty, exception);
                    
                    canStop = false;
                    item.ChangeToErrorState(ALVATRO.ToolPattern.Modularity.ModuleError.ModuleException, exception);
                }
            }

            return canStop;
        }

        /// <summary>
        /// Consumes a stack built by GetDependents, so dependents are disposed before the host they
        /// rely on.
        /// </summary>
        private void Stop(Stack<ModuleHost> dependents)
        {
            while (dependents.Count != 0)
            {
                ModuleHost item = dependents.Pop();

                // Only Active modules are disposed, so Uninitialized or errored entries in the
                // stack are skipped.
                if (item.Status == ModuleStatus.Active)
                {
                    this.DisposeModule(item);
                }
            }
        }

        /// <summary>
        /// Stops the specified module.
        /// </summary>
        /// <param name="moduleId">The module identifier.</param>
        public void Stop(string moduleId)
        {
            // An unknown id makes GetModuleHost throw instead of returning null, and that call
            // also requires the catalog to be initialized and not disposed.
            Requires.NotNullOrEmpty(moduleId, "moduleName");

            ModuleHost moduleHost = this.catalog.GetModuleHost(moduleId);

            this.Stop(moduleHost);
        }

        /// <summary>
        /// For an Active host, first checks that the host and every dependent agree to stop, unless
        /// checkCanStop is false, and throws the exception built by
        /// ExceptionBuilder.InvalidOperation if any refuses. It then disposes the active ones,
        /// dependents first. A host in the error state is disposed alone, and any other status is
        /// left untouched.
        /// </summary>
        private void Stop(ModuleHost module, bool checkCanStop = true)
        {
            Requires.NotNull(module, "module");

            if (module.Status == ModuleStatus.Active)
            {
                if (checkCanStop && !this.CanStop(module))
                {
                    throw ExceptionBuilder.InvalidOperation(Messages.CanStopReturnedFalse);
                }

                // A fresh stack is needed because CanStop emptied or abandoned its own copy.
                Stack<ModuleHost> dependents = new Stack<ModuleHost>();

                GetDependents(dependents, module);

                this.Stop(dependents);
            }
            else if (module.Status == ModuleStatus.Error)
            {
                this.DisposeModule(module);
            }
        }

        /// <summary>
        /// Failures in the module's dispose code are logged and leave the host in the error state
        /// instead of reaching the caller, so one failing module does not halt a stop sequence.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", 
            Justification = "Requirement")]
        private void DisposeModule(ModuleHost module)
        {
            try
            {
                Trace.WriteLine(module.ModuleManifest.Name + " Stopping");
                module.DisposeModule();
                Trace.WriteLine(module.ModuleManifest.Name + " Stopped");
            }
            catch (Exception exception)
            {
                Logger.Error(LogConstants.LogSource, ModularityErrorEvent, Messages.ErrorInDispose, string.Empty, exception);

                module.ChangeToErrorState(ModuleError.ModuleException, exception);
            }
        }

        /// <summary>
        /// Initializes hosts in pop order; with a stack from GetDependencies, each dependency is
        /// started before the host that needs it.
        /// </summary>
        private void Run(Stack<ModuleHost> dependencies)
        {
            while (dependencies.Count != 0)
            {
                ModuleHost item = dependencies.Pop();

                this.InitializeModule(item);
            }
        }

        /// <summary>
        /// Single-host form, handed to RunTask as its per-host action.
        /// </summary>
        private void Run(ModuleHost module)
        {
            this.InitializeModule(module);
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", 
            Justification = "Requirement")]
        private void InitializeModule(ModuleHost module)
        {
            Requires.NotNull(module, "module");

            // Only Uninitialized hosts are started; hosts in any other status, such as Active or
            // Error, are left alone.
            if (module.Status == ModuleStatus.Uninitialized)
            {
                try
                {
                    module.InitializeModule();
                }
                catch (Exception exception)
                {
                    Logger.Error(LogConstants.LogSource, ModularityErrorEvent,
                        Messages.ModuleInitializationError, string.Empty, exception);
                    
                    module.ChangeToErrorState(ModuleError.ModuleException, exception);
                }
            }
        }

        /// <summary>
        /// Runs the whole catalog and blocks until RunTask signals completion; progress may be
        /// null.
        /// </summary>
        private void Run(Action<double> progress)
        {
            RunTask task = new RunTask(this.catalog.ModuleHosts, this.Run, progress);

            task.Process();
        }

        /// <summary>
        /// Initializes a module with its all dependencies.
        /// </summary>
        /// <param name="moduleId">The module identifier.</param>
        public void Run(string moduleId)
        {
            Requires.NotNullOrEmpty(moduleId, "moduleId");

            ModuleHost moduleHost = this.catalog.GetModuleHost(moduleId);

            if (moduleHost != null)
            {
                Stack<ModuleHost> stack = new Stack<ModuleHost>();

                // This walk has no OnDemand filter, so on-demand hosts among the dependencies are
                // started too, unlike in the whole-catalog run.
                GetDependencies(stack, moduleHost);

                this.Run(stack);
            }
        }

        /// <summary>
        /// Initializes all the registered modules with its dependencies.
        /// </summary>
        /// <param name="callback">The async callback.</param>
        /// <param name="state">The object state.</param>
        /// <returns>The async result.</returns>
        public IAsyncResult BeginRun(AsyncCallback callback, object state)
        {
            // A call to Run might block the current thread if an
            // application module implementation performs blocking
            // operations in its Initialize method.
            // Therefore always execute on different thread.

            Action<Action<double>> initializeAction = this.Run;

            // This overload passes a null progress handler, and RunTask then reports no progress.
            return Async.BeginWrap(
                (c, s) => initializeAction.BeginInvoke(null, c, s), r => initializeAction.EndInvoke(r),
                callback, state);
        }

        /// <summary>
        /// Begins to run all the registered modules with its dependencies.
        /// </summary>
        /// <param name="progress">Progress action handler.</param>
        /// <param name="callback">The async callback.</param>
        /// <param name="state">The object state.</param>
        /// <returns>The result of the operation.</returns>
        public IAsyncResult BeginRun(Action<double> progress, AsyncCallback callback, object state)
        {
            // A call to Run might block the current thread if an
            // application module implementation performs blocking
            // operations in its Initialize method.
            // Therefore always execute on different thread.

            Action<Action<double>> initializeAction = this.Run;

            return Async.BeginWrap(
                (c, s) => initializeAction.BeginInvoke(progress, c, s), r => initializeAction.EndInvoke(r),
                callback, state);
        }

        /// <summary>
        /// Ends the running all modules which were begun run by calling <see cref="BeginRun(AsyncCallback, object)"/>.
        /// </summary>
        /// <param name="result">The result of the operation.</param>
        public void EndRun(IAsyncResult result)
        {
            // The same Async.EndWrap call completes either BeginRun overload.
            Async.EndWrap(result);
        }

        /// <summary>
        /// Action given to StopTask; DisposeModule already catches and logs failures.
        /// </summary>
        private void StopModule(ModuleHost module)
        {
            Trace.WriteLine(module.ModuleManifest.Name + " Stopping");
            this.DisposeModule(module);
            Trace.WriteLine(module.ModuleManifest.Name + " Stopped");
        }

        private void Stop()
        {
            // StopTask owns a wait handle, so it is disposed once Process returns.
            using (StopTask task = new StopTask(this.catalog.ModuleHosts, this.StopModule))
            {
                task.Process();
            }
        }

        /// <summary>
        /// Starts to stop the modules.
        /// </summary>
        /// <param name="callback">The asynchronous callback object.</param>
        /// <param name="state">The state.</param>
        /// <returns>The object.</returns>
        public IAsyncResult BeginStop(AsyncCallback callback, object state)
        {
            // The shutdown runs through the delegate's BeginInvoke, so it blocks a thread-pool
            // thread rather than the caller.
            Action stopAction = this.Stop;

            return Async.BeginWrap(
                (c, s) => stopAction.BeginInvoke(c, s), r => stopAction.EndInvoke(r),
                callback, state);
        }

        /// <summary>
        /// Ends the stop module.
        /// </summary>
        /// <param name="result">The result.</param>
        public void EndStop(IAsyncResult result)
        {
            Async.EndWrap(result);
        }

        /// <summary>
        /// Stops the modules.
        /// </summary>
        public void StopModules()
        {
            // Stops each active, non-on-demand host without asking CanDisposeModule, and each call
            // first disposes that host's active dependents. Where is evaluated lazily, so a host
            // that is no longer Active when the loop reaches it is passed over.
            foreach (ModuleHost item in this.catalog.ModuleHosts.Where(m => !m.ModuleManifest.OnDemand && m.Status == ModuleStatus.Active))
            {
                this.Stop(item, false);
            }
        }

        /// <summary>
        /// Starts hosts in waves. Each host whose dependencies are all active moves from process to
        /// processing and is initialized on a queued worker, and every completion rechecks process
        /// for hosts it has unblocked. All list changes happen under syncObject.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1001:TypesThatOwnDisposableFieldsShouldBeDisposable", 
            Justification = "Safe use.")]
        private class RunTask
        {
            private readonly Action<ModuleHost> action;

            private readonly Action<double> progress;

            private readonly ICollection<ModuleHost> moduleHosts;

            private readonly object syncObject = new object();

            private readonly List<ModuleHost> process = new List<ModuleHost>();

            private readonly List<ModuleHost> processing = new List<ModuleHost>();

            private ModuleHost[] Active
            {
                get
                {
                    return this.moduleHosts.Where(m => m.IsActive).ToArray();
                }
            }

            // These are the nodes in tree with their all dependencies in active state
            private ModuleHost[] Leaves
            {
                get
                {
                    // Except leaves the dependencies that are not yet active, and an empty result
                    // means the host can start. A host with no dependencies qualifies at once,
                    // while a dependency that never becomes active keeps its dependents pending.
                    return this.process.Where(m => !m.Dependencies.Except(this.Active).Any()).ToArray();
                }
            }

            private EventWaitHandle handle;

            private int total;

            private int count;
            
            internal RunTask(ICollection<ModuleHost> moduleHosts, Action<ModuleHost> action, Action<double> progress)
            {
                this.moduleHosts = moduleHosts;
                this.action = action;
                this.progress = progress;
            }

            internal void Process()
            {
                // The handle is created here and released below, after the waiting thread has been
                // let go.
                this.handle = new ManualResetEvent(false);
                
                // On-demand hosts and hosts that are not Uninitialized are left out of the run.
                this.process.AddRange(this.moduleHosts.Where(m => !m.ModuleManifest.OnDemand && m.Status == ModuleStatus.Uninitialized));

                // Progress calculation should not consider async modules
                this.total = this.process.Count(m => !m.ModuleManifest.AsyncBoot);

                // Starts the first wave; later waves are started from worker threads in
                // Process(ModuleHost).
                this.ProcessLeaves();

                // Blocks until ProcessLeaves finds nothing running, or finds only AsyncBoot hosts
                // pending and running, so those hosts may still be starting after Process returns.
                this.handle.WaitOne();
                
                // Disposing and clearing the handle under the lock lets later ProcessLeaves calls
                // from still-running AsyncBoot hosts see null and skip Set.
                lock (this.syncObject)
                {
                    this.handle.Dispose();
                    this.handle = null;
                }
            }

            private void ProcessLeaves()
            {
                lock (this.syncObject)
                {
                    foreach (ModuleHost item in this.Leaves)
                    {
                        this.process.Remove(item);
                        this.processing.Add(item);

                        Async.BeginQueue(new Action<ModuleHost>(this.Process), null, null, item);
                    }

                    // Signals when nothing is running, which also covers hosts left waiting on a
                    // dependency that never became active, or when every remaining host is
                    // AsyncBoot.
                    if (this.processing.Count == 0 ||
                        (this.process.All(m => m.ModuleManifest.AsyncBoot) && this.processing.All(m => m.ModuleManifest.AsyncBoot)))
                    {
                        if (this.handle != null)
                        {
                            this.handle.Set();
                        }
                    }
                }
            }

            private void Process(ModuleHost module)
            {
                // The action runs outside the lock, so several hosts can initialize at once.
                this.action.Invoke(module);

                lock (this.syncObject)
                {
                    this.processing.Remove(module);

                    if (!module.ModuleManifest.AsyncBoot)
                    {
                        this.count++;
                    }

                    if (this.progress != null && this.total > 0)
                    {
                        // Example: with total 4 and count 3, the handler receives 75.0. Progress
                        // is reported under the lock, so handler calls never overlap, and it is
                        // skipped when no tracked host exists.
                        double percent = (this.count * 100) / (double)this.total;
                        this.progress.Invoke(percent);
                    }
                }

                // Called after the lock is released, this may start hosts that were waiting on the
                // one just finished.
                this.ProcessLeaves();
            }
        }

        /// <summary>
        /// Begins with hosts whose dependencies are all uninitialized and walks each one's
        /// dependents depth-first, disposing dependents before the host they use.
        /// </summary>
        private class StopTask : DisposableBase
        {
            private Action<ModuleHost> action;

            private readonly ICollection<ModuleHost> moduleHosts;

            private ModuleHost[] InActive
            {
                get
                {
                    return this.moduleHosts.Where(m => m.Status == ModuleStatus.Uninitialized).ToArray();
                }
            }

            // These are the nodes in tree with their all dependencies in inactive state
            private ModuleHost[] Leaves
            {
                get
                {
                    // A host qualifies when none of its dependencies lies outside the
                    // Uninitialized set, which includes every host that has no dependencies.
                    return this.process.Where(m => !m.Dependencies.Except(this.InActive).Any()).ToArray();
                }
            }

            private readonly object syncObject = new object();

            private readonly EventWaitHandle handle = new ManualResetEvent(false);

            /// <summary>
            /// Serializes the status check and the stop action across worker threads, since trees
            /// released from different leaves can share dependents.
            /// </summary>
            private readonly object releaseSync = new object();

            private readonly List<ModuleHost> process = new List<ModuleHost>();
            
            internal StopTask(ICollection<ModuleHost> moduleHosts, Action<ModuleHost> action)
            {
                this.moduleHosts = moduleHosts;
                this.action = action;
            }

            internal void Process()
            {
                lock (this.syncObject)
                {
                    // Runs under syncObject; Process(ModuleHost[]) takes the same lock again,
                    // which Monitor allows on the same thread.
                    this.process.AddRange(
                        this.moduleHosts.Where(
                            m => !m.ModuleManifest.OnDemand && m.Status == ModuleStatus.Active));

                    this.Process(this.Leaves);
                }

                // Process(ModuleHost[]) has already waited for every worker and set the handle, so
                // this returns at once.
                this.handle.WaitOne();
            }

            private void Process(ModuleHost[] modules)
            {
                lock (this.syncObject)
                {
                    List<WaitHandle> waitHandles = new List<WaitHandle>();

                    foreach (ModuleHost item in modules)
                    {
                        // Each leaf's tree is released on its own queued worker, and the wait
                        // handle of each queued call is kept so this thread can wait for all of
                        // them.
                        IAsyncResult result = Async.BeginQueue(new Action<ModuleHost>(this.ReleaseModule),
                                             r => Async.EndQueue(r),
                                             null, item);

                        waitHandles.Add(result.AsyncWaitHandle);
                    }

                    if (waitHandles.Count != 0)
                    {
                        WaitHandle.WaitAll(waitHandles.ToArray());
                    }

                    this.handle.Set();
                }
            }

            private void ReleaseModule(ModuleHost module)
            {
                // Dependents are released recursively before the host itself, so a host is stopped
                // only after everything that uses it. Dependents reached this way are included
                // whatever their OnDemand setting.
                foreach (ModuleHost item in module.Dependents)
                {
                    this.ReleaseModule(item);
                }

                lock (this.releaseSync)
                {
                    // An Uninitialized host is skipped; hosts in any other status, including
                    // Error, are passed to the action.
                    if (module.Status != ModuleStatus.Uninitialized)
                    {
                        this.action.Invoke(module);
                    }
                }
            }

            /// <summary>
            /// Releases the unmanaged resources used by an instance of the <see cref="T:System.Object"/> class and optionally releases the managed resources.
            /// </summary>
            /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
            [SuppressMessage("Microsoft.Usage", "CA2213:DisposableFieldsShouldBeDisposed", 
                Justification = "Dispose is handler using Disposable.Dispose method.")]
            protected override void Dispose(bool disposing)
            {
                if (disposing)
                {
                    // The wait handle is the only resource this task owns.
                    Disposable.Dispose(this.handle);
                }
            }
        }
    }
}
