namespace MELSALIO.PSxBuilder.AppConverter.V1.Interface.AutoConfiguration.PlantConfiguration
{
    /// <summary>
    /// Configuration of a remote area.
    /// </summary>
    public interface IRemoteAreaConfiguration : IAreaConfiguration
    {
    }
}
