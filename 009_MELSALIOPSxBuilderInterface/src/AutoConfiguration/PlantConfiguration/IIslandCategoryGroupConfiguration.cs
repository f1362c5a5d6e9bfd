using MELSALIO.PSxBuilder.Interface.Catalog;

namespace MELSALIO.PSxBuilder.Interface.AutoConfiguration.PlantConfiguration
{
    /// <summary>
    /// Category group of an island.
    /// </summary>
    public interface IIslandCategoryGroupConfiguration : ICategoryGroupConfiguration
    {
    }
}
