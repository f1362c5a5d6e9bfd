using MELSALIO.PSxBuilder.Interface.AutoConfiguration.Field;
using MELSALIO.PSxBuilder.Interface.Product;

namespace MELSALIO.PSxBuilder.AutoConfiguration.Core.WorkItems.Root.Screens.ViewModel.Field
{
    /// <summary>
    /// ViewModel for the cable chosen between the segments of a distributed area (ICableSegmentListField).
    /// </summary>
    public class CableSegmentListFieldViewModel : ProductPackageSelectionSegmentListFieldViewModel<ICableSegmentListField, IProductSelectionSegmentField>
    {
        public CableSegmentListFieldViewModel(ICableSegmentListField model, FieldUpdatedDelegate fieldUpdatedDelegate)
            : base(model, fieldUpdatedDelegate)
        {
        }
    }
}
