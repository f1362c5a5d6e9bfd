using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product;

namespace MELSALIO.PSxBuilder.AppConverter.V1.Interface.AutoConfiguration.PlantConfiguration
{
    /// <summary>
    /// Category group of an island.
    /// </summary>
    public interface IIslandCategoryGroupConfiguration : ICategoryGroupConfiguration, IScopedObject
    {
    }
}
