using MELSALIO.PSxBuilder.Interface.Plant.Enum;
using MELSALIO.PSxBuilder.Interface.Product.Module;
using System.Collections.Generic;

namespace MELSALIO.PSxBuilder.Interface.Plant
{
    /// <summary>
    /// Statistics for one control unit. The string-keyed dictionaries hold counts per key, and the
    /// Configured variants count only configured items.
    /// </summary>
    public interface IConfigurationStatistics
    {
        /// <summary>
        /// A shared empty instance, usable when no statistics are available.
        /// </summary>
        IConfigurationStatistics Empty { get; }

        /// <summary>
        /// The configured cpu of the control unit
        /// </summary>
        IMXXModule ConfiguredCPU { get; set; }

        /// <summary>
        /// The cpu of the control unit
        /// </summary>
        IMXXModule CPU { get; set; }

        /// <summary>
        /// The total count of digital inputs
        /// </summary>
        Dictionary<string, int> DigitalInputCounts { get; set; }

        /// <summary>
        /// The total count of configured digital inputs
        /// </summary>
        Dictionary<string, int> ConfiguredDigitalInputCounts { get; set; }

        /// <summary>
        /// The total count of analog inputs
        /// </summary>
        Dictionary<string, int> AnalogInputCounts { get; set; }

        /// <summary>
        /// The total count of configured analog inputs
        /// </summary>
        Dictionary<string, int> ConfiguredAnalogInputCounts { get; set; }

        /// <summary>
        /// The total count of digital outputs
        /// </summary>
        Dictionary<string, int> DigitalOutputCounts { get; set; }

        /// <summary>
        /// The total count of configured digital outputs
        /// </summary>
        Dictionary<string, int> ConfiguredDigitalOutputCounts { get; set; }

        /// <summary>
        /// The total count of analog outputs
        /// </summary>
        Dictionary<string, int> AnalogOutputCounts { get; set; }

        /// <summary>
        /// The total count of configured analog outputs
        /// </summary>
        Dictionary<string, int> ConfiguredAnalogOutputCounts { get; set; }

        /// <summary>
        /// The total count of configured expert modules
        /// </summary>
        Dictionary<string, int> ConfiguredExpertModuleCounts { get; set; }

        /// <summary>
        /// The total count of configured communication modules and 
        /// </summary>
        Dictionary<string, int> ConfiguredCommunicationModuleCounts { get; set; }

        /// <summary>
        /// The total count of devices
        /// </summary>
        Dictionary<string, int> DevicesCount { get; set; }

        /// <summary>
        /// The total count of modules / (io and expert)
        /// </summary>
        Dictionary<string, int> ModuleCounts { get; set; }

        /// <summary>
        /// The count of network buses per bus type
        /// </summary>
        Dictionary<BusTypeEnum, int> NetworkBusCounts { get; set; }

        /// <summary>
        /// Power consumption of the control unit
        /// </summary>
        double PowerConsumption { get; set; }

        /// <summary>
        /// Statistics per area of the control unit
        /// </summary>
        Dictionary<int, IAreaStatistics> AreaStatistics { get; set; }
    }
}
