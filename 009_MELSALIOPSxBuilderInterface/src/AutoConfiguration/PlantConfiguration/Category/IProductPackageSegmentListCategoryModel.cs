using MELSALIO.PSxBuilder.Interface.AutoConfiguration.Field;
using MELSALIO.PSxBuilder.Interface.Catalog;
using MELSALIO.PSxBuilder.Interface.Product;

namespace MELSALIO.PSxBuilder.Interface.AutoConfiguration.PlantConfiguration.Category
{
    /// <summary>
    /// Interface for a category used to define a I/O package list
    /// </summary>
    public interface IProductPackageSegmentListCategoryModel : ICategoryConfiguration
    {
        /// <summary>
        /// Gets a field used to hold the list of module count
        /// </summary>
        ISegmentListField<ISegmentField<IProductPackage>> SegmentListField { get; }
    }
}
