/*
 * Area configuration that also reports whether creating a remote area is allowed.
 */
using MELSALIO.PSxBuilder.Interface.Catalog;

namespace MELSALIO.PSxBuilder.Interface.AutoConfiguration.PlantConfiguration
{
    public interface ILocalAreaConfiguration : IAreaConfiguration
    {
        bool CanCreateRemoteArea { get; }
    }
}
