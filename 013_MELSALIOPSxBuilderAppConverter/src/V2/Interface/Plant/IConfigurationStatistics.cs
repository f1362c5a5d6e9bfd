/*
 * Holds counts gathered for a control unit, which IConfigurationBuilder.GetControlUnitStatistics
 * returns. Inputs and outputs are split into digital and analog, each with a configured
 * counterpart, and the CPU and ConfiguredCPU pair mirrors that split. Most tallies are
 * dictionaries keyed by string; NetworkBusCounts is keyed by BusTypeEnum and AreaStatistics by an
 * int. Power consumption is a double, and Empty exposes an instance of the same type.
 */
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Enum;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product.Module;
using System.Collections.Generic;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Plant
{
    public interface IConfigurationStatistics
    {
        IConfigurationStatistics Empty { get; }
        IMXXModule ConfiguredCPU { get; set; }
        IMXXModule CPU { get; set; }
        /// <summary>
        /// Every dictionary property has a setter, so callers may replace a whole table as well as
        /// edit its entries.
        /// </summary>
        Dictionary<string, int> DigitalInputCounts { get; set; }
        Dictionary<string, int> ConfiguredDigitalInputCounts { get; set; }
        Dictionary<string, int> AnalogInputCounts { get; set; }
        Dictionary<string, int> ConfiguredAnalogInputCounts { get; set; }
        Dictionary<string, int> DigitalOutputCounts { get; set; }
        Dictionary<string, int> ConfiguredDigitalOutputCounts { get; set; }
        Dictionary<string, int> AnalogOutputCounts { get; set; }
        Dictionary<string, int> ConfiguredAnalogOutputCounts { get; set; }
        Dictionary<string, int> ConfiguredExpertModuleCounts { get; set; }
        Dictionary<string, int> ConfiguredCommunicationModuleCounts { get; set; }
        Dictionary<string, int> DevicesCount { get; set; }
        Dictionary<string, int> ModuleCounts { get; set; }
        Dictionary<BusTypeEnum, int> NetworkBusCounts { get; set; }
        double PowerConsumption { get; set; }
        Dictionary<int, IAreaStatistics> AreaStatistics { get; set; }
    }
}
