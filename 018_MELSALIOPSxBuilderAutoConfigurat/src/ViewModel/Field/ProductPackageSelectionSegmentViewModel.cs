using MELSALIO.PSxBuilder.Interface.AutoConfiguration.Field;

namespace MELSALIO.PSxBuilder.AutoConfiguration.Core.WorkItems.Root.Screens.ViewModel.Field
{
    /// <summary>
    /// ViewModel for one segment of a product selection segment list (IProductSelectionSegmentField): the product
    /// package chosen for that segment, such as the cable towards the next segment.
    /// </summary>
    public class ProductPackageSelectionSegmentViewModel : FieldViewModel<IProductSelectionSegmentField, IProductPackageSelectionField>
    {
        public ProductPackageSelectionSegmentViewModel(IProductSelectionSegmentField model, FieldUpdatedDelegate fieldUpdatedDelegate)
            : base(model, fieldUpdatedDelegate)
        {
        }
    }
}
