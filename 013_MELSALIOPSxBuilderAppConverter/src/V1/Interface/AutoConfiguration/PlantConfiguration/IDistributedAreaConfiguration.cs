namespace MELSALIO.PSxBuilder.AppConverter.V1.Interface.AutoConfiguration.PlantConfiguration
{
    /// <summary>
    /// Configuration of a distributed area.
    /// </summary>
    public interface IDistributedAreaConfiguration : IAreaConfiguration
    {
    }
}
