using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Metamodel;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Catalog;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Category
{
    /// <summary>
    /// Category holding a list of channel packages.
    /// </summary>
    public interface IChannelPackageListCategoryModel : ICategoryConfiguration, ICategoryDefinition, IConfigurationItem, IDynamicPropertyList
    {
    }
}
