using System;
using System.Collections.Generic;

using PlantSegmentInterface = MELSALIO.PSxBuilder.AppConverter.V1.Interface.Plant.Enum;

namespace MELSALIO.PSxBuilder.AppConverter.V1.Interface.Plant
{
    /// <summary>
    /// Per key counts of inputs, outputs, devices and modules, each with configured and total
    /// figures.
    /// </summary>
    public interface IConfigurationStatistics
    {
        #region Static

        /// <summary>
        /// An instance with no counts, for use when no statistics are available.
        /// </summary>
        IConfigurationStatistics Empty { get; }

        #endregion

        /// <summary>
        /// Each total has a matching Configured dictionary for the part already configured.
        /// </summary>
        Dictionary<string, int> DigitalInputCounts { get; set; }
        Dictionary<string, int> ConfiguredDigitalInputCounts { get; set; }

        Dictionary<string, int> AnalogInputCounts { get; set; }
        Dictionary<string, int> ConfiguredAnalogInputCounts { get; set; }

        Dictionary<string, int> DigitalOutputCounts { get; set; }
        Dictionary<string, int> ConfiguredDigitalOutputCounts { get; set; }

        Dictionary<string, int> AnalogOutputCounts { get; set; }
        Dictionary<string, int> ConfiguredAnalogOutputCounts { get; set; }

        Dictionary<string, int> DevicesCount { get; set; }
        Dictionary<string, int> ModuleCounts { get; set; }

        /// <summary>
        /// this dictionnary shows the length of each island in meters
        /// string name is the island name
        /// </summary>
        Dictionary<string, float> IslandLengthDictionary { get; set; }

        /// <summary>
        /// this dictionnary shows the count of each bustype in the control unit
        /// </summary>
        Dictionary<PlantSegmentInterface.BusTypeEnum, int> NetworkBusCounts { get; set; }
    }
}
