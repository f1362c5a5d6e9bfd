using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Metamodel;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Catalog;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Area
{
    /// <summary>
    /// Configuration of a remote area.
    /// </summary>
    public interface IRemoteAreaConfiguration : IAreaConfiguration, IAreaDefinition, IConfigurationItem, IDynamicPropertyList
    {
    }
}
