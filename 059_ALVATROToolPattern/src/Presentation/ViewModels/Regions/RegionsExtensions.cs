using Prism.Regions;

namespace ALVATRO.ToolPattern.Presentation.ViewModels.Regions
{
    /// <summary>
    /// Provides a set of extensions for Regions services.
    /// </summary>
    public static class RegionsExtensions
    {
        /// <summary>
        /// Gets the <see cref="IRegionManager"/> of the <see cref="ViewModel"/> assigned to the current view.
        /// </summary>
        /// <param name="owner">The view model.</param>
        /// <returns>The associated <see cref="IRegionManager"/> to the current view.</returns>
        public static IRegionManager GetRegionManager(this IExtensionAware<IRegionsExtension> owner)
        {
            // Requires an attached IRegionsExtension; the owner must also be a ViewModel for the
            // cast to succeed.
            return owner.Extensions.Find<IRegionsExtension>().GetRegionManager((ViewModel)owner);
        }
    }
}
