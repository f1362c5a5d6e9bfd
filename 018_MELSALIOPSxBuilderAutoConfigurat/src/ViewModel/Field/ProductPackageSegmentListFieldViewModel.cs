using MELSALIO.PSxBuilder.Interface.AutoConfiguration.Field;
using MELSALIO.PSxBuilder.Interface.Product;

namespace MELSALIO.PSxBuilder.AutoConfiguration.Core.WorkItems.Root.Screens.ViewModel.Field
{
    /// <summary>
    /// ViewModel for the product packages of each segment of a distributed area (IProductPackageSegmentListField).
    /// </summary>
    public class ProductPackageSegmentListFieldViewModel : PackageSegmentListFieldViewModelBase<IProductPackageSegmentListField, ISegmentField<IProductPackage>, IProductPackage>
    {
        public ProductPackageSegmentListFieldViewModel(IProductPackageSegmentListField model, FieldUpdatedDelegate fieldUpdatedDelegate)
            : base(model, fieldUpdatedDelegate)
        {
        }
    }
}
