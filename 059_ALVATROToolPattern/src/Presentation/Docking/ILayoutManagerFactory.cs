namespace ALVATRO.ToolPattern.Presentation.Docking
{
    using Prism.Regions;
    using ALVATRO.ToolPattern.Presentation.ViewModels;
    using ALVATRO.ToolPattern.Presentation.Views;

    /// <summary>
    ///  Represent the factory interface for ILayoutManager
    /// </summary>
    public interface ILayoutManagerFactory
    {
        /// <summary>
        /// Creates a new instance of ILayoutManager
        /// </summary>
        /// <param name="viewModel">The owner of Region</param>
        /// <param name="regionName">the owner name of Region</param>
        ILayoutManager CreateLayoutManager(IExtensionAware<IRegionsExtension> viewModel, string regionName);

        /// <summary>
        /// Creates a new instance of ILayoutManager
        /// </summary>
        /// <param name="manager">the owner of regionName</param>
        /// <param name="regionName">manager container region name</param>
        ILayoutManager CreateLayoutManager(IRegionManager manager, string regionName);

        /// <summary>
        /// Creates a new instance of ILayoutManager
        /// </summary>
        /// <param name="region">Region for manager track</param>
        ILayoutManager CreateLayoutManager(IRegion region);
    }
}
