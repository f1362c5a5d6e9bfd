using System;

namespace MELSALIO.PSxBuilder.Interface.Plant
{
    /// <summary>
    /// Holds the statistics of an island
    /// </summary>
    public interface IIslandStatistics : IAreaStatistics
    {
        /// <summary>
        /// Get the length of an island
        /// </summary>
        float Length { get; set; }

        /// <summary>
        /// Get the possible number of devices that may be connected to controller
        /// </summary>
        Int32 CanOpenDeviceNumber { get; set; }
    }
}
