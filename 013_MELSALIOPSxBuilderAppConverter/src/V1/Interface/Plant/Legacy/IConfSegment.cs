using System.Collections.Generic;

namespace MELSALIO.PSxBuilder.AppConverter.V1.Interface.Plant.Legacy
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Represents a full or partial Island in STB
    /// </summary>
    public interface IConfSegment
    {
        /// <summary>
        /// Position of the segment within its island.
        /// </summary>
        int Index { get; set; }
        List<IConfSTBModule> Module { get; set; }

        /// <summary>
        /// length in meter
        /// </summary>
        float Length { get; set; }

        /// <summary>
        /// Matches AuxPowerSupplyNumber of ISegment.
        /// </summary>
        int NbAuxPowerSupply { get; set; }

        List<IConfAccessory> Accessories { get; set; }
    }
}
