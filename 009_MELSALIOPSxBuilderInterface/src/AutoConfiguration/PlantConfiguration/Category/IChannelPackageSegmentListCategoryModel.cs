using MELSALIO.PSxBuilder.Interface.AutoConfiguration.Field;
using MELSALIO.PSxBuilder.Interface.Catalog;
using MELSALIO.PSxBuilder.Interface.Product;

namespace MELSALIO.PSxBuilder.Interface.AutoConfiguration.PlantConfiguration.Category
{
    /// <summary>
    /// Interface used to define Module Kind List
    /// </summary>
    public interface IChannelPackageSegmentListCategoryModel : ICategoryConfiguration
    {
        /// <summary>
        /// Gets a field used to hold the list of module count
        /// </summary>
        ISegmentListField<ISegmentField<IChannelPackage>> SegmentListField { get; }
    }
}
