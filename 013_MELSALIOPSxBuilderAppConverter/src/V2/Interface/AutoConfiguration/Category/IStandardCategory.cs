using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Metamodel;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Catalog;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Category
{
    /// <summary>
    /// Category with no special content.
    /// </summary>
    public interface IStandardCategory : ICategoryConfiguration, ICategoryDefinition, IConfigurationItem, IDynamicPropertyList
    {
    }
}
