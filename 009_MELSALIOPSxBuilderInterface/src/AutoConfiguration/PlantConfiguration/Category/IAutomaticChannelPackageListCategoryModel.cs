using MELSALIO.PSxBuilder.Interface.AutoConfiguration.Field;
using MELSALIO.PSxBuilder.Interface.AutoConfiguration.PlantConfiguration.Category;
using MELSALIO.PSxBuilder.Interface.Catalog;
using MELSALIO.PSxBuilder.Interface.Product;

namespace MELSALIO.PSxBuilder.Interface.AutoConfiguration.PlantConfiguration.Category
{
    /// <summary>
    /// Interface for a category used to define a I/O package list
    /// </summary>
    public interface IAutomaticChannelPackageListCategoryModel : ICategoryConfiguration
    {
        /// <summary>
        /// Gets the field used to hold the global count value
        /// </summary>
        IIntegerField GlobalCountField { get; }

        /// <summary>
        /// Gets the field used to hold the selected I/O profile
        /// </summary>
        IStringSelectionField AutomaticGenerationProfileField { get; }

        /// <summary>
        /// Gets a field used to hold the list of product count
        /// </summary>
        IPackageListField<IChannelPackage> ProductCountList { get; }
    }
}
