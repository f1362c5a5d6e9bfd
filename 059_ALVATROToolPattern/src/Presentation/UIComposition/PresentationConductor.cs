/*
 * Keeps track of which region managers can resolve region names, and sends view-model region
 * operations to them on the UI dispatcher thread. Managers live in two sets guarded by one lock.
 * One set holds managers added explicitly; the other holds nested managers found by walking the
 * region managers of view models added through AddViewModel. FindRegion searches both sets and
 * then falls back to the conductor resolved from the parent Unity container, so child containers
 * share their parent's layout. Each public operation that takes a view model first re-invokes
 * itself synchronously on the dispatcher when called from another thread.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Threading;
using Microsoft.Practices.Unity;
using Prism.Regions;
using ALVATRO.ToolPattern.ComponentModel;
using ALVATRO.ToolPattern.Presentation.ViewModels;

namespace ALVATRO.ToolPattern.Presentation.UIComposition
{
    /// <summary>
    /// Represents a visual layout and composition organizer.
    /// </summary>
    public class PresentationConductor : DisposableBase, IPresentationConductor
    {
        private readonly Dispatcher dispatcher;
        private readonly object sync = new object();
        private readonly HashSet<IRegionManager> registeredManagers = new HashSet<IRegionManager>();
        /// <summary>
        /// Filled and emptied only by AddViewModel and RemoveViewModel, from the managers reachable
        /// through the added view models.
        /// </summary>
        private readonly HashSet<IRegionManager> nestedManagers = new HashSet<IRegionManager>();
        private IPresentationConductor parent;

        /// <summary>
        /// Gets the parent composition conductor.
        /// </summary>
        /// <remarks>
        /// We need a share composition layout if we break the container tree.
        /// </remarks>
        protected IPresentationConductor Parent { get { return parent; } }

        /// <summary>
        /// Initializes a new instance of the PresentationConductor class.
        /// </summary>
        /// <param name="container">The unity container.</param>
        /// <param name="dispatcher">The user interface dispatcher.</param>
        public PresentationConductor(IUnityContainer container, Dispatcher dispatcher)
        {
            Requires.NotNull(container, "container");
            Requires.NotNull(dispatcher, "dispatcher");

            // Resolving from the parent container links conductors into a chain. At the root
            // container, parent stays null and lookups end locally.
            container = container.Parent;
            if (container != null)
            {
                parent = container.Resolve<IPresentationConductor>();
            }

            this.dispatcher = dispatcher;
        }

        /// <inheritdoc />
        public void AddRegionManager(IRegionManager regionManager)
        {
            Requires.NotNull(regionManager, "regionManager");
            lock (sync)
            {
                registeredManagers.Add(regionManager);
            }
        }

        /// <inheritdoc />
        public bool RemoveRegionManager(IRegionManager regionManager)
        {
            Requires.NotNull(regionManager, "regionManager");
            lock (sync)
            {
                // The || short-circuits, so a manager found among the registered ones is not also
                // removed from the nested set. The result is false when neither set held it.
                return registeredManagers.Remove(regionManager) ||
                    nestedManagers.Remove(regionManager);
            }
        }

        /// <inheritdoc />
        public void AddViewModel(string regionName, ViewModel viewModel)
        {
            Requires.NotNullOrEmpty(regionName, "regionName");
            Requires.NotNull(viewModel, "viewModel");

            // Called off the UI thread, the method re-enters itself through a synchronous Invoke
            // and returns, so the real work runs on the dispatcher thread.
            if (!dispatcher.CheckAccess())
            {
                dispatcher.Invoke(new System.Action<string, ViewModel>(AddViewModel), regionName, viewModel);
                return;
            }

            IRegion region = FindRegion(regionName);
            if (region != null)
            {
                var managers = new List<IRegionManager>();
                region.Add(viewModel);

                // Collects, depth first, the region manager of this view model's view and of every
                // ViewModel shown in its regions. For example, a view model whose view hosts
                // region Details, which holds a child view model with region Tabs, yields two
                // managers, so FindRegion can later resolve both Details and Tabs.
                TraverseRegionManager(viewModel, managers);

                if (managers.Count > 0)
                {
                    // The managers are recorded in this conductor even when the region itself was
                    // found through the parent conductor.
                    lock (sync)
                    {
                        for (int i = 0; i < managers.Count; i++)
                        {
                            nestedManagers.Add(managers[i]);
                        }

                    }
                }
            }
            else
            {
                // RemoveViewModel, Activate and Deactivate silently skip an unknown region, but
                // adding to one is an error.
                throw ExceptionBuilder.ArgumentNotValid("regionName", Messages.RegionNotExist);
            }
        }

        /// <inheritdoc />
        public void RemoveViewModel(string regionName, ViewModel viewModel)
        {
            Requires.NotNullOrEmpty(regionName, "regionName");
            Requires.NotNull(viewModel, "viewModel");

            if (!dispatcher.CheckAccess())
            {
                dispatcher.Invoke(new System.Action<string, ViewModel>(RemoveViewModel), regionName, viewModel);
                return;
            }

            IRegion region = FindRegion(regionName);
            if (region != null)
            {
                var managers = new List<IRegionManager>();
                region.Remove(viewModel);
                // Traversal still reads the removed view model's own region managers, so the
                // managers reachable from it now are dropped from the nested set. HashSet.Remove
                // ignores any that are already gone.
                TraverseRegionManager(viewModel, managers);

                if (managers.Count > 0)
                {
                    lock (sync)
                    {
                        for (int i = 0; i < managers.Count; i++)
                        {
                            nestedManagers.Remove(managers[i]);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Stops at a view model without an IRegionsExtension or without a region manager on its
        /// view. Only views that are ViewModel instances are followed.
        /// </summary>
        private static void TraverseRegionManager(ViewModel viewModel, List<IRegionManager> managers)
        {
            var regionExtension = viewModel.Extensions.Find<IRegionsExtension>();
            if (regionExtension != null)
            {
                IRegionManager regionManager = regionExtension.GetRegionManager(viewModel);
                if (regionManager != null)
                {
                    managers.Add(regionManager);
                    foreach (ViewModel view in regionManager.Regions.SelectMany(r => r.Views).OfType<ViewModel>())
                    {
                        TraverseRegionManager(view, managers);
                    }
                }
            }
        }

        /// <inheritdoc />
        public IRegion FindRegion(string regionName)
        {
            Requires.NotNullOrEmpty(regionName, "regionName");

            if (dispatcher.CheckAccess())
            {
                lock (sync)
                {
                    // Union yields the registered managers first, then the nested ones not already
                    // registered. Order within each HashSet is unspecified, so when two managers
                    // hold the same region name, either may win.
                    foreach (IRegionManager regionManager in registeredManagers.Union(nestedManagers))
                    {
                        if (regionManager.Regions.ContainsRegionWithName(regionName))
                        {
                            return regionManager.Regions[regionName];
                        }
                    }
                }

                // No local manager knows the name, so the search moves up the container chain and
                // returns null at the root.
                return parent == null ? null : parent.FindRegion(regionName);
            }

            // Off the UI thread, the lookup runs synchronously on the dispatcher and its result is
            // cast back.
            return (IRegion)dispatcher.Invoke(new System.Func<string, IRegion>(FindRegion), regionName);
        }

        /// <inheritdoc />
        public bool Contains(string regionName, ViewModel viewModel)
        {
            Requires.NotNullOrEmpty(regionName, "regionName");
            Requires.NotNull(viewModel, "viewModel");

            if (dispatcher.CheckAccess())
            {
                IRegion region = FindRegion(regionName);
                // An unknown region counts as not containing the view model; no error is raised.
                return region != null && region.Views.Contains(viewModel);
            }

            return (bool)dispatcher.Invoke(new System.Func<string, ViewModel, bool>(Contains), regionName, viewModel);
        }

        /// <inheritdoc />
        public void Activate(string regionName, ViewModel viewModel)
        {
            Requires.NotNullOrEmpty(regionName, "regionName");
            Requires.NotNull(viewModel, "viewModel");

            if (!dispatcher.CheckAccess())
            {
                dispatcher.Invoke(new System.Action<string, ViewModel>(Activate), regionName, viewModel);
                return;
            }

            IRegion region = FindRegion(regionName);
            if (region != null)
            {
                region.Activate(viewModel);
            }
        }

        /// <inheritdoc />
        public void Deactivate(string regionName, ViewModel viewModel)
        {
            Requires.NotNullOrEmpty(regionName, "regionName");
            Requires.NotNull(viewModel, "viewModel");

            if (!dispatcher.CheckAccess())
            {
                dispatcher.Invoke(new System.Action<string, ViewModel>(Deactivate), regionName, viewModel);
                return;
            }

            IRegion region = FindRegion(regionName);
            if (region != null)
            {
                region.Deactivate(viewModel);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Only references are dropped; the managers and the parent conductor are not
                // disposed. Afterwards FindRegion returns null for every name.
                registeredManagers.Clear();
                nestedManagers.Clear();
                parent = null;
            }
        }
    }
}
