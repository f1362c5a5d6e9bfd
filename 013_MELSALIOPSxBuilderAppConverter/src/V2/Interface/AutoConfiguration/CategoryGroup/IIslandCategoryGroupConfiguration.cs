using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Catalog;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.CategoryGroup
{
    /// <summary>
    /// Category group of an island.
    /// </summary>
    public interface IIslandCategoryGroupConfiguration : ICategoryGroupConfiguration, IConfigurationItem, IDynamicPropertyList
    {
    }
}
