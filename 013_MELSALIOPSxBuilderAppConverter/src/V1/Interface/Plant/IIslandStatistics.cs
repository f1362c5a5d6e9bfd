/*
 * Settable island figures: length, configured module count and CanOpenDeviceNumber.
 */
namespace MELSALIO.PSxBuilder.AppConverter.V1.Interface.Plant
{
    public interface IIslandStatistics
    {
        float Length { get; set; }
        int NbModulesConfigured { get; set; }
        int CanOpenDeviceNumber { get; set; }
    }
}
