using System;

namespace MELSALIO.PSxBuilder.Interface.Plant
{
    /// <summary>
    /// Per-area counters, keyed by area number in IConfigurationStatistics.AreaStatistics.
    /// </summary>
    public interface IAreaStatistics
    {
        /// <summary>
        /// Get the number of modules configured for an area
        /// </summary>
        Int32 NbModulesConfigured { get; set; }
    }
}
