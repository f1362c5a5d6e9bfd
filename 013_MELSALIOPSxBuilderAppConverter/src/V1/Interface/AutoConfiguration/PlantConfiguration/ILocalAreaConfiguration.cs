namespace MELSALIO.PSxBuilder.AppConverter.V1.Interface.AutoConfiguration.PlantConfiguration
{
    /// <summary>
    /// Configuration of the local area.
    /// </summary>
    public interface ILocalAreaConfiguration : IAreaConfiguration
    {
    }
}
