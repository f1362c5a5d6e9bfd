using MELSALIO.Common.Interface.Product;
using MELSALIO.PSxBuilder.Interface.AutoConfiguration.Field;
using MELSALIO.PSxBuilder.Interface.Catalog;
using MELSALIO.PSxBuilder.Interface.Product;

namespace MELSALIO.PSxBuilder.AutoConfiguration.Core.WorkItems.Root.Screens.ViewModel
{
    /// <summary>
    /// ViewModel for ProductPackageField
    /// </summary>
    public class ProductPackageFieldViewModel : PackageFieldViewModelBase<IProductPackageField, IProductPackage>
    {
        /// <summary>
        /// ViewModel for PackageField
        /// </summary>
        /// <param name="model">PackageField of the viewmodel</param>
        /// <param name="fieldUpdatedDelegate">funcation pointer which gets called once field values has been changed</param>
        public ProductPackageFieldViewModel(IProductPackageField model, FieldUpdatedDelegate fieldUpdatedDelegate) : base(model, fieldUpdatedDelegate)
        {}
    }
}
