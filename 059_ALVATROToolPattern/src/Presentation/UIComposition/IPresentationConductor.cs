/*
 * Tracks region managers, and places, finds, activates and deactivates view models within named
 * regions.
 */
namespace ALVATRO.ToolPattern.Presentation.UIComposition
{
    using Prism.Regions;
    using ALVATRO.ToolPattern.Presentation.ViewModels;

    /// <summary>
    ///   指挥ui的视图显示
    /// </summary>
    public interface IPresentationConductor
    {
        void AddRegionManager(IRegionManager regionManager);

        /// <summary>
        /// Returns a bool, so a caller can tell whether the manager was removed.
        /// </summary>
        bool RemoveRegionManager(IRegionManager regionManager);

        void AddViewModel(string regionName, ViewModel viewModel);

        void RemoveViewModel(string regionName, ViewModel viewModel);

        IRegion FindRegion(string regionName);

        /// <summary>
        /// Reports whether the view model is in the named region.
        /// </summary>
        bool Contains(string regionName, ViewModel viewModel);

        void Activate(string regionName, ViewModel viewModel);

        void Deactivate(string regionName, ViewModel viewModel);
    }
}
