using MELSALIO.Common.Interface.Helper;
using MELSALIO.PSxBuilder.Interface.Product;
using MELSALIO.PSxBuilder.ProductSelector.Core.WorkItems.Root.Screens.ViewModel;

namespace MELSALIO.PSxBuilder.ProductSelector.Core.WorkItems.Root.Screens.Model
{
    /// <summary>
    /// A tab of the selector: the products of one table, their criteria and the summary of the chosen ones.
    /// </summary>
    public interface ITabViewModel : IViewModelBase
    {
        string TabName { get; }

        bool IsSelected { get; set; }

        CategoryListViewModel CriteriaSelectionViewModel { get; }

        CategoryListViewModel SummaryViewModel { get; }

        IUserFilter CurrentFilter { get; }

        void LoadProduct(IUserFilter filter = null);
    }

    /// <summary>
    /// A tab reached through the navigation bar, by its name.
    /// </summary>
    public interface INavigationTab
    {
        string Name { get; }
    }
}
