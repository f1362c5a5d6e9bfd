using MELSALIO.PSxBuilder.Interface.AutoConfiguration.PlantConfiguration.Field;
using MELSALIO.PSxBuilder.Interface.Product;

namespace MELSALIO.PSxBuilder.Interface.AutoConfiguration.Field
{
    /// <summary>
    /// Segment list of channel packages.
    /// </summary>
    public interface IChannelPackageSegmentListField : ISegmentListField<ISegmentField<IChannelPackage>>, IAvailableProductList
    {
    }
}
