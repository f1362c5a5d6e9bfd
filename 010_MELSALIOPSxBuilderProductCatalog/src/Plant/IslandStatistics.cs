/*
 * Adds island cable length and CANopen device count to area statistics, as filled by
 * CalculateIslandStatistics.
 */
using MELSALIO.PSxBuilder.Interface.Plant;

namespace MELSALIO.PSxBuilder.ProductCatalog.Plant
{
    public class IslandStatistics : AreaStatistics, IIslandStatistics
    {
        public float Length { get; set; }

        public int CanOpenDeviceNumber { get; set; }
    }
}
