using MELSALIO.PSxBuilder.Interface.Catalog;

namespace MELSALIO.PSxBuilder.Interface.AutoConfiguration.PlantConfiguration.Category
{
    /// <summary>
    /// Category with no special content.
    /// </summary>
    public interface IStandardCategory : ICategoryConfiguration
    {
    }
}
