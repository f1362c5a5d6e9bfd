using MELSALIO.PSxBuilder.Interface.AutoConfiguration.Field;
using MELSALIO.PSxBuilder.Interface.Product;

namespace MELSALIO.PSxBuilder.AutoConfiguration.Core.WorkItems.Root.Screens.ViewModel.Field
{
    /// <summary>
    /// ViewModel for a list of product packages (IProductPackageListField), such as the module count list of a category.
    /// </summary>
    public class ProductPackageListFieldViewModel : PackageListFieldViewModelBase<IProductPackageListField, IProductPackage>
    {
        public ProductPackageListFieldViewModel(IProductPackageListField model, FieldUpdatedDelegate fieldUpdatedDelegate)
            : base(model, fieldUpdatedDelegate)
        {
        }
    }
}
