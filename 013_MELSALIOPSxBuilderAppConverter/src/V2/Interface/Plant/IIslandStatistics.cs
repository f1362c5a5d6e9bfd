/*
 * Extends area statistics with an island length and a CanOpenDeviceNumber count.
 */
namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Plant
{
  public interface IIslandStatistics : IAreaStatistics
  {
    float Length { get; set; }
    int CanOpenDeviceNumber { get; set; }
  }
}
