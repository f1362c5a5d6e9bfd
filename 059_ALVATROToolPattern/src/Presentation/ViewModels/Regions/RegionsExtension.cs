/*
 * Gives each view model a scoped region manager, created from the injected manager and stored as
 * the Prism attached region manager on the view model's view. A new one is created at attach time
 * and again whenever the owner's View property changes. Reading and writing that attached value
 * happens on the UI thread, and calls from other threads re-invoke themselves through
 * UIDispatcher. PresentationConductor reads it through GetRegionManager to discover nested
 * regions.
 */
using Prism.Regions;

namespace ALVATRO.ToolPattern.Presentation.ViewModels.Regions
{
    /// <summary>
    /// Provides the service to use regions in view model.
    /// </summary>
    public class RegionsExtension : ExtensionBase, IRegionsExtension
    {
        /// <summary>
        /// Source from which every scoped manager is created; it is never attached to a view
        /// itself.
        /// </summary>
        private readonly IRegionManager parentRegionManager;

        /// <summary>
        /// Initializes a new instance of the <see cref="RegionsExtension" /> class.
        /// </summary>
        /// <param name="regionManager">The region manager.</param>
        public RegionsExtension(IRegionManager regionManager)
        {
            parentRegionManager = regionManager;

        }

        public override void Attach(ViewModel owner)
        {
            owner.PropertyChanged += OnOwnerPropertyChanged;
            // Handles a view that is already set; later assignments arrive through
            // OnOwnerPropertyChanged. If View is still null, nothing is stored.
            InitializeRegions(owner);
        }

        public override void Detach(ViewModel owner)
        {
            owner.PropertyChanged -= OnOwnerPropertyChanged;
        }

        private void OnOwnerPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Relies on ViewModel.View passing exactly "View" to OnPropertyChanged. Each new view
            // gets a fresh manager, and the old one is not copied over.
            if (e.PropertyName == "View")
            {
                InitializeRegions((ViewModel)sender);
            }
        }

        private void InitializeRegions(ViewModel owner)
        {
            IRegionManager regionManager = parentRegionManager.CreateRegionManager();
            SetRegionManager(owner, regionManager);
        }

        public IRegionManager GetRegionManager(ViewModel owner)
        {
            if (!UIDispatcher.Current.CheckAccess())
            {
                IRegionManager regionManager = null;
                UIDispatcher.Current.Invoke(() => regionManager = GetRegionManager(owner));
                return regionManager;
            }

            // A null view or a view that is not a DependencyObject yields null, which ends
            // PresentationConductor's traversal at this view model.
            var dependencyObject = owner.View as System.Windows.DependencyObject;
            if (dependencyObject != null)
            {
                return RegionManager.GetRegionManager(dependencyObject);
            }

            return null;
        }

        private void SetRegionManager(ViewModel owner, IRegionManager regionManager)
        {
            if (!UIDispatcher.Current.CheckAccess())
            {
                UIDispatcher.Current.Invoke(() => SetRegionManager(owner, regionManager));
                return;
            }

            var dependencyObject = owner.View as System.Windows.DependencyObject;
            if (dependencyObject != null)
            {
                RegionManager.SetRegionManager(dependencyObject, regionManager);
            }
        }
    }
}
