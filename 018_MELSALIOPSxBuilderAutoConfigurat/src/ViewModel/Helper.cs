using MELSALIO.Common.CustomControls;
using MELSALIO.PSxBuilder.AutoConfiguration.Core.WorkItems.Root.Screens.ViewModel.Base;
using MELSALIO.PSxBuilder.Interface.Catalog;
using MELSALIO.PSxBuilder.Interface.Plant;
using MELSALIO.PSxBuilder.Interface.Product.Module;

namespace MELSALIO.PSxBuilder.AutoConfiguration.Core.WorkItems.Root.Screens.ViewModel
{
    /// <summary>
    /// Declares the update parent delegate.
    /// </summary>    
    public delegate void UpdateParentDelegate();

    /// <summary>
    /// Declares the category visibility delegate.
    /// </summary>
    /// <param name="categoryViewModel">The category view model.</param>
    /// <returns>
    /// 	<c>true</c> if the category should be visible, otherwise <c>false</c>.
    /// </returns>
    public delegate bool CategoryVisibilityDelegate(CategoryViewModel categoryViewModel);

    /// <summary>
    /// Declares the category group visibility delegate.
    /// </summary>
    /// <param name="groupViewModel">The group view model.</param>
    /// <returns>
    /// 	<c>true</c> if the category group should be visible.
    /// </returns>
    public delegate bool CategoryGroupVisibilityDelegate(CategoryGroupViewModel groupViewModel);

    /// <summary>
    /// Declares the update delegate.
    /// </summary>
    public delegate void UpdateDelegate();

    /// <summary>
    /// Declares the toggle category group delegate.
    /// </summary>
    /// <param name="viewModel">The view model.</param>
    public delegate void ToggleCategoryGroupDelegate(CategoryGroupViewModel viewModel);

    /// <summary>
    /// Declares the current statistics delegate.
    /// </summary>
    /// <returns>the current statistics delegate.</returns>
    public delegate IConfigurationStatistics CurrentStatisticsDelegate();

    /// <summary>
    /// Declares the selected CPU delegate.
    /// </summary>
    /// <returns>The selected CPU</returns>
    public delegate IMXXModule SelectedCPUDelegate();

    /// <summary>
    /// Declares the FieldUpdatedDelegate delegate.
    /// </summary>
    public delegate void FieldUpdatedDelegate();

    /// <summary>
    /// Adds naming, tooltip and refresh members to ICollapsibleItemViewModel. Dispose is declared
    /// here instead of through IDisposable, so using blocks and IDisposable checks do not see it.
    /// </summary>
    public interface IConfigurationItemViewModel : ICollapsibleItemViewModel
    {
        string Name { get; }
        string DisplayName { get; }
        string Description { get; }
        string Tooltip { get; }
        void Update();
        void Dispose();
    }
}
