using MELSALIO.PSxBuilder.ProductSelector.Core.WorkItems.Root.Screens.ViewModel;

namespace MELSALIO.PSxBuilder.ProductSelector.Core.WorkItems.Root.Screens.Helper
{
    /// <summary>
    /// Called with a criterion changed or deleted.
    /// </summary>
    public delegate void CriteriaViewModelChangeDelegate(CriteriaViewModel viewModel);

    /// <summary>
    /// Called with a category deleted.
    /// </summary>
    public delegate void CategoryViewModelChangeDelegate(CategoryViewModel viewModel);

    /// <summary>
    /// Called with the category list whose filters are deleted.
    /// </summary>
    public delegate void CategoryListViewModelChangeDelegate(CategoryListViewModel viewModel);
}
