using MELSALIO.PSxBuilder.Interface.AutoConfiguration.Field;
using MELSALIO.PSxBuilder.Interface.Catalog;

namespace MELSALIO.PSxBuilder.Interface.AutoConfiguration.PlantConfiguration.Category
{
    /// <summary>
    /// Interface for OPEN eXtension segment list information on category for PS1
    /// </summary>
    public interface ICANOPENCategory : ICategoryConfiguration
    {
        /// <summary>
        /// CANopen segment list, one entry per segment.
        /// </summary>
        ICanOpenChannelPackageSegmentListField SegmentListField { get; }
    }
}
