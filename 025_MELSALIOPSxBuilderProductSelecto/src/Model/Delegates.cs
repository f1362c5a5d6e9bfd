using MELSALIO.Common.Interface.Product;
using MELSALIO.PSxBuilder.Interface.Product;

namespace MELSALIO.PSxBuilder.ProductSelector.Core.WorkItems.Root.Screens.Model
{
    /// <summary>
    /// Called with the product selected in a tab.
    /// </summary>
    public delegate void ProductSelectionChangedDelegate(IDynamicPropertyList product);

    /// <summary>
    /// Answers the item package selected in the profile.
    /// </summary>
    public delegate IItemPackage GetSelectedItemPackageDelegate();
}
