namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Area
{
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Metamodel;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Catalog;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;

public interface ILocalAreaConfiguration : IAreaConfiguration, IAreaDefinition, IConfigurationItem, IDynamicPropertyList
{
    /// <summary>
    /// Gets a value indicating whether this instance can create a remote area.
    /// </summary>
    bool CanCreateRemoteArea { get; }
}
}
