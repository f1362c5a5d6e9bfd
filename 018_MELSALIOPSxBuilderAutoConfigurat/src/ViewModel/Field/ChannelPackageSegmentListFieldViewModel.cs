using MELSALIO.PSxBuilder.Interface.AutoConfiguration.Field;
using MELSALIO.PSxBuilder.Interface.Product;

namespace MELSALIO.PSxBuilder.AutoConfiguration.Core.WorkItems.Root.Screens.ViewModel.Field
{
    /// <summary>
    /// ViewModel for the channel packages of each segment of a distributed area (IChannelPackageSegmentListField).
    /// </summary>
    public class ChannelPackageSegmentListFieldViewModel : PackageSegmentListFieldViewModelBase<IChannelPackageSegmentListField, ISegmentField<IChannelPackage>, IChannelPackage>
    {
        public ChannelPackageSegmentListFieldViewModel(IChannelPackageSegmentListField model, FieldUpdatedDelegate fieldUpdatedDelegate)
            : base(model, fieldUpdatedDelegate)
        {
        }
    }
}
