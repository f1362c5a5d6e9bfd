#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Prism.Regions;
using ALVATRO.ToolPattern.ComponentModel;
using ALVATRO.ToolPattern.Presentation.ViewModels;

#endregion

namespace ALVATRO.ToolPattern.Presentation.Ribbons
{
    /// <summary>
    /// Interface that describes Span remote managed view model that is differen from ViewModel 
    /// for it can expose child <see cref="ViewModel"/> and inner <see cref="IRegionManager"/>,
    /// so as to gather content from multiple remote locations.
    /// </summary>
    public interface IRibbonGroupViewModel : IRibbonViewModel, IExtensionAware<IMetadataExtension>, IExtensionAware<IRegionsExtension>, IExtensibleObject<ViewModel>
    {
        /// <summary>
        /// Gets the inner view models.
        /// </summary>
        IEnumerable<ViewModel> InnerViewModels { get; }

		/// <summary>
		/// Occurs when inner view models are recomposed.
		/// </summary>
		event EventHandler<RecomposeEventArgs<ViewModel>> InnerViewModelsChanged;

        /// <summary>
        /// Gets inner region manager.
        /// </summary>
        /// <returns>Region manager instance.</returns>
        IRegionManager GetRegionManager();
    }
}
