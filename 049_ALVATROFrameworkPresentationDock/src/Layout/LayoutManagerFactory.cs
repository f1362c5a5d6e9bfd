using System;
using Prism.Regions;
using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.Presentation.Docking;
using ALVATRO.ToolPattern.Presentation.ViewModels;
using ALVATRO.ToolPattern.Presentation.ViewModels.Regions;

namespace ALVATRO.Framework.Presentation.Docking.Layout
{
    /// <summary>
    /// Provides a mechanism for creating layout managers.
    /// </summary>
    public class LayoutManagerFactory : ILayoutManagerFactory
    {
        /// <summary>
        /// Gets an instance of the <see cref="ILayoutManager" /> associated with a <see
        /// cref="IExtensionAware{T}" />.
        /// </summary>
        /// <param name="viewModel">
        ///   A <see cref="IExtensionAware{T}" /> over <see cref="IRegionsExtension" />.
        /// </param>
        /// <param name="regionName">
        ///   The name of the region corresponding to the manager.
        /// </param>
        /// <returns>
        ///   An instance of the <see cref="ILayoutManager" /> associated with the specified <see
        ///   cref="IExtensionAware{T}" />.
        /// </returns>
        public ILayoutManager CreateLayoutManager(IExtensionAware<IRegionsExtension> viewModel, String regionName)
        {
            Requires.NotNull(viewModel, "viewModel");
            return CreateLayoutManager(viewModel.GetRegionManager(), regionName);
        }

        /// <summary>
        /// Throws when the region name is null or empty; an unknown name is left to the region
        /// collection lookup.
        /// </summary>
        public ILayoutManager CreateLayoutManager(IRegionManager manager, String regionName)
        {
            Requires.NotNull(manager, "manager");
            Requires.NotNullOrEmpty(regionName, "regionName");

            return CreateLayoutManager(manager.Regions[regionName]);
        }

        public ILayoutManager CreateLayoutManager(IRegion region)
        {
            Requires.NotNull(region, "region");

            // Regions without the AvalonDock behavior get a manager that does nothing, so callers
            // never have to check for null.
            if (region.Behaviors.ContainsKey("AvalonDock"))
            {
                var behavior = region.Behaviors["AvalonDock"] as AvalonDockRegionBehavior;
                // If the behavior is of another type, or has no layout manager, the wrapper falls
                // back to the no-op instance.
                return new LayoutManager(behavior.LayoutManager);
            }

            return new LayoutManager();
        }

        /// <summary>
        /// Wraps the real manager so callers always get a non-null ILayoutManager.
        /// </summary>
        private class LayoutManager : ILayoutManager
        {
            private readonly ILayoutManager manager;

            internal LayoutManager(ILayoutManager manager)
            {
                this.manager = manager ?? EmptyManager.Instance;
            }

            internal LayoutManager()
                : this(EmptyManager.Instance)
            {
            }

            public void Load()
            {
                manager.Load();
            }

            public void Reset()
            {
                manager.Reset();
            }

            public void Save()
            {
                manager.Save();
            }

            /// <summary>
            /// Shared stateless instance whose members do nothing.
            /// </summary>
            private class EmptyManager : ILayoutManager
            {
                internal static readonly EmptyManager Instance = new EmptyManager();

                private EmptyManager()
                {
                }

                public void Load()
                {
                }

                public void Reset()
                {
                }

                public void Save()
                {
                }
            }
        }
    }
}
