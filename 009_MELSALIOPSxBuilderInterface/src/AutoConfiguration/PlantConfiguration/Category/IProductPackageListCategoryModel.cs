using MELSALIO.PSxBuilder.Interface.Catalog;

namespace MELSALIO.PSxBuilder.Interface.AutoConfiguration.PlantConfiguration.Category
{
    /// <summary>
    /// Category holding a list of product packages (field ModuleCountList).
    /// </summary>
    public interface IProductPackageListCategoryModel : ICategoryConfiguration
    {
    }
}
