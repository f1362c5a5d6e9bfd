using MELSALIO.PSxBuilder.Interface.AutoConfiguration.Field;
using MELSALIO.PSxBuilder.Interface.AutoConfiguration.PlantConfiguration.Category;
using MELSALIO.PSxBuilder.Interface.Catalog;
using MELSALIO.PSxBuilder.Interface.Product;

namespace MELSALIO.PSxBuilder.Interface.AutoConfiguration.PlantConfiguration.Category
{
    /// <summary>
    /// Interface for a category used to define a I/O package list in domain
    /// </summary>
    public interface IAutomaticChannelPackageSegmentListCategoryModel : ICategoryConfiguration
    {

        /// <summary>
        /// Gets the field used to hold the selected I/O profile
        /// </summary>
        IStringSelectionField AutomaticGenerationProfileField { get; }

        /// <summary>
        /// Gets a field used to hold the list of module count
        /// </summary>
        ISegmentListField<IAutomaticSegmentField> SegmentListField { get; }

        /// <summary>
        /// Gets the IO module kind selection field
        /// </summary>
        IStringSelectionField IoModuleKindSelectionField { get; }
    }
}
