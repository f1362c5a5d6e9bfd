using MELSALIO.PSxBuilder.Interface.AutoConfiguration.PlantConfiguration.Field;
using MELSALIO.PSxBuilder.Interface.Product;

namespace MELSALIO.PSxBuilder.Interface.AutoConfiguration.Field
{
    /// <summary>
    /// Segment list of channel packages on a CANopen bus.
    /// </summary>
    public interface ICanOpenChannelPackageSegmentListField : ISegmentListField<ISegmentField<IChannelPackage>>, IAvailableProductList
    {
    }
}
