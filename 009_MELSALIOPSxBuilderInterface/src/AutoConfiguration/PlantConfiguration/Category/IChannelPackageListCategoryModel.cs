using MELSALIO.PSxBuilder.Interface.Catalog;

namespace MELSALIO.PSxBuilder.Interface.AutoConfiguration.PlantConfiguration.Category
{
    /// <summary>
    /// Category holding a list of channel packages (field ChannelCountList).
    /// </summary>
    public interface IChannelPackageListCategoryModel : ICategoryConfiguration
    {
    }
}
