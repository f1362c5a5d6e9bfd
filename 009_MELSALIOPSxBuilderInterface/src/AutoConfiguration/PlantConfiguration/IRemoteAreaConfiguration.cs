using MELSALIO.PSxBuilder.Interface.Catalog;

namespace MELSALIO.PSxBuilder.Interface.AutoConfiguration.PlantConfiguration
{
    /// <summary>
    /// Configuration of a remote area.
    /// </summary>
    public interface IRemoteAreaConfiguration : IAreaConfiguration
    {
    }
}
