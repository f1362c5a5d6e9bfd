using MELSALIO.PSxBuilder.Interface.AutoConfiguration.PlantConfiguration.Field;

namespace MELSALIO.PSxBuilder.Interface.AutoConfiguration.Field
{
    /// <summary>
    /// Segment list of automatic channel package segments.
    /// </summary>
    public interface IAutomaticChannelPackageSegmentListField : ISegmentListField<IAutomaticSegmentField>, IAvailableProductList
    {
    }
}
